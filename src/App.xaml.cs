using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Threading;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace App
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary> 
    public partial class MainApplication : Application
    {
        public const int WmCopyData = 0x004A;
        static DispatcherOperationCallback exitFrameCallback = new DispatcherOperationCallback(ExitFrame);

        [DllImport("User32.dll", EntryPoint = "SendMessage")]
        private static extern int SendMessage(IntPtr hWnd, int eMsg, int wParam, ref CopyDataStruct lParam);

        [StructLayout(LayoutKind.Sequential)]
        public struct CopyDataStruct
        {
            public IntPtr ExtraInfo;
            public int DataSize;
            [MarshalAs(UnmanagedType.LPStr)]
            public string Payload;
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            UI.LogManager.Log(AppDomain.CurrentDomain.BaseDirectory, new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException));
            UI.Common.TALLARA.A.LogManager.Log(AppDomain.CurrentDomain.BaseDirectory, new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException));

            ActivationChecker checker = new ActivationChecker();
            // 在Startup之前判斷是否有其他相同的應用程序運行，如果有先結束那個Process（把那個Application界面激活）
            // 再把自己結束掉，結束后，把命令行傳遞給那個ApplicationProcess.
            Process currentProcess = Process.GetCurrentProcess();
            Process[] prcs = Process.GetProcessesByName(currentProcess.ProcessName);
            if (prcs.Length > 1)
            {
                Process otherProcess;
                if (prcs[0].StartTime > prcs[1].StartTime) { otherProcess = prcs[1]; }
                else { otherProcess = prcs[0]; }
                checker.ActivateWindow(otherProcess.MainWindowHandle);

                // A single argument is forwarded under the test the start code below opens it by.
                if (e.Args.Length > 1 || (e.Args.Length == 1 && e.Args[0].ToString().Contains(EmbeddedStrings.ReadEmbeddedString(1087))))  //e.Args每項都是一個指令
                {
                    String data = e.Args[e.Args.Length > 1 ? 1 : 0].ToString();
                    IntPtr ptrOtherWindow = otherProcess.MainWindowHandle; // 這是目標Process界面的句柄
                    if (ptrOtherWindow != IntPtr.Zero)
                    {
                        CopyDataStruct copyData = new CopyDataStruct();
                        copyData.ExtraInfo = IntPtr.Zero;
                        copyData.Payload = data;
                        copyData.DataSize = Encoding.Default.GetBytes(data).Length + 1;
                        int hwnd = 0;
                        SendMessage(ptrOtherWindow, WmCopyData, hwnd, ref copyData);
                    }
                }
                currentProcess.Kill();
            }

            SetDPI();
            string cfgPath = System.AppDomain.CurrentDomain.BaseDirectory;
            string fileNamePath = System.IO.Path.GetDirectoryName(cfgPath);
            AppSettings.AppDirectory = fileNamePath.TrimEnd(new char[] { '\\' });
            #region  加载外部字体

            bool hasPriorityFont = false;
            System.Drawing.FontFamily[] fontFamilies = System.Drawing.FontFamily.Families;
            foreach (System.Drawing.FontFamily font in fontFamilies)
            {
                if (font.Name.Contains("微软雅黑"))
                {
                    hasPriorityFont = true;
                }
            }
            if (hasPriorityFont)
            {
                Application.Current.Resources.MergedDictionaries.RemoveAt(2);
                ResourceDictionary resDict = new ResourceDictionary();
                resDict.Source = new Uri(@"/Res/Images/GUI_Set.xaml", UriKind.RelativeOrAbsolute);
                Application.Current.Resources.MergedDictionaries.Add(resDict);
            }
            #endregion

            #region 根据程序启动时输入参数为程序打开文件
            string FilePath = "";
            bool hasArgs = false;
            if (e.Args != null)
            {
                if (e.Args.Count() > 0)
                {
                    hasArgs = true;
                    if (e.Args.Length > 1)
                    {
                        FilePath = e.Args[1].ToString();
                    }
                    if (e.Args.Length == 1)
                    {
                        if (e.Args[0].ToString().Contains(EmbeddedStrings.ReadEmbeddedString(1087)))
                        {
                            FilePath = e.Args[0].ToString();
                        }
                    }
                }
            }
            #endregion

            EnsureDocumentsFolder();
            AppSettings.AutoUpdate = false;
            AppSettings.ShowStartupMessage = false;

            MainWindow mainWindow = new MainWindow();
            if (hasArgs)
            {
                mainWindow.Show();
                if (FilePath != "")
                {
                    mainWindow.OpenFile(FilePath);
                }
            }
            else
            {
                mainWindow.Show();
            }
        }

        private void EnsureDocumentsFolder()
        {
            string folder = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), EmbeddedStrings.ReadEmbeddedString(16312));
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
            string target = System.IO.Path.Combine(folder, EmbeddedStrings.ReadEmbeddedString(16365));
            if (!File.Exists(target))
            {
                File.Copy(System.IO.Path.Combine(AppSettings.AppDirectory, EmbeddedStrings.ReadEmbeddedString(16390)), target);
            }
        }

        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            ActivationChecker log = new ActivationChecker();
            log.WriteLog(e.ExceptionObject.ToString(), EmbeddedStrings.ReadEmbeddedString(16425));
        }

        private void SetDPI()
        {
            using (System.Drawing.Graphics D = System.Drawing.Graphics.FromHwnd(IntPtr.Zero))
            {
                float DX = D.DpiX;
                AppSettings.DpiScale = 96d / DX;
                AppSettings.PercentToScreen = DX;
            }
        }

        public static void DoEvents()
        {
            DispatcherFrame frame = new DispatcherFrame();
            DispatcherOperation exitOperation = Dispatcher.CurrentDispatcher.BeginInvoke(
                DispatcherPriority.Background, exitFrameCallback, frame);
            Dispatcher.PushFrame(frame);
            if (exitOperation.Status != DispatcherOperationStatus.Completed)
            {
                bool abortflag = exitOperation.Abort();
            }
        }

        /// <summary>
        /// Application Entry Point.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.STAThreadAttribute()]
        public static void Main()
        {
            UI.Common.TALLARA.Manager.LoadNonSRELibrary();

            MainApplication app = new MainApplication();
            app.InitializeComponent();
            app.Run();
        }

        public static void PumpAtPriority()
        {
            DispatcherFrame frame = new DispatcherFrame();
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background,
                new DispatcherOperationCallback(
                delegate(object parameters)
                {
                    DispatcherFrame curFrame = (DispatcherFrame)parameters;
                    curFrame.Continue = false;
                    return null;
                }), frame);

            Dispatcher.PushFrame(frame);
        }

        private static object ExitFrame(object arg)
        {
            DispatcherFrame frame = arg as DispatcherFrame;
            frame.Continue = false;
            return null;
        }
    }
}
