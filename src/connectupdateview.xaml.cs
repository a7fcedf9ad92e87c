/*
 * Checks a cloud endpoint for a newer version as soon as this user control loads. The network work
 * runs on a background thread. The query sends the enterprise version, host name, app name and
 * version. If the UTF-8 response contains a marker string, the second segment of the response is
 * shown in a Yes/No/Cancel box, and Yes launches a process with the update URL. Otherwise the
 * control tells the user the version is current and closes its parent window, on the UI thread.
 * Any failure in the check is logged through ActivationChecker.WriteError.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.Threading;
using System.Net;
using System.Web.Configuration;
using System.Diagnostics;

namespace App
{
    /// <summary>
    /// connectupdateview.xaml 的交互逻辑
    /// </summary>
    public partial class UpdateCheckControl : UserControl
    {
        public UpdateCheckControl()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Used to show messages, find the hosting window and log errors.
        /// </summary>
        private ActivationChecker AppLogger = new ActivationChecker();

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            StartUpdateCheck();
        }

        private void StartUpdateCheck()
        {
            try
            {
                // A separate thread keeps the blocking HTTP call off the UI thread; a failure to
                // start the thread is ignored.
                Thread t = new Thread(new ThreadStart(CheckForUpdates));
                t.Start();
            }
            catch
            {
            }
        }
        private void CheckForUpdates()
        {
            try
            {
                string url = AppSettings.Cloudurl;
                // Four settings are joined with embedded-string separators into the single "param"
                // query value.
                var str = EmbeddedStrings.ReadEmbeddedString(3253) + AppSettings.EntOpenVer
                    + EmbeddedStrings.ReadEmbeddedString(3262) + AppSettings.Hostname
                    + EmbeddedStrings.ReadEmbeddedString(3283) + AppSettings.AppName
                    + EmbeddedStrings.ReadEmbeddedString(3290) + AppSettings.Version;
                url = url + ("?key=check_updates&param=" + str);
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                // Blocks this worker thread; network or HTTP errors fall through to the outer
                // catch and are logged.
                HttpWebResponse httpWebResponse = (HttpWebResponse)request.GetResponse();
                string s2;
                try
                {
                    Stream stream = httpWebResponse.GetResponseStream();
                    Encoding encode = System.Text.Encoding.GetEncoding("utf-8");
                    StreamReader sr = new StreamReader(stream, encode);
                    s2 = sr.ReadToEnd();
                    sr.Close();
                }
                finally
                {
                    // Closing the response also closes the stream the reader reads from.
                    httpWebResponse.Close();
                }
                // Only the response is trimmed and lowercased before the search for embedded
                // marker 5151.
                if (s2.Trim().ToLower().Contains(EmbeddedStrings.ReadEmbeddedString(5151)))
                {
                    // Empty segments are dropped, and the second segment is taken as the message;
                    // a response with fewer than two segments throws and is logged.
                    string[] messages = s2.Split(new String[] { EmbeddedStrings.ReadEmbeddedString(6767) }, StringSplitOptions.RemoveEmptyEntries);
                    string updateMessage = messages[1];
                    MessageBoxButton button = MessageBoxButton.YesNoCancel;
                    MessageBoxImage icon = MessageBoxImage.Warning;
                    MessageBoxResult result = MessageBox.Show(updateMessage, EmbeddedStrings.ReadEmbeddedString(6776), button, icon);
                    // Only Yes starts the updater; No and Cancel do nothing.
                    if (result == MessageBoxResult.Yes)
                    {
                        Process p = new Process();
                        p.StartInfo.FileName = EmbeddedStrings.ReadEmbeddedString(3337);
                        p.StartInfo.Arguments = AppSettings.UpdateUrl;
                        p.Start();
                        // Disposing releases the Process object; the started program keeps
                        // running.
                        p.Dispose();
                    }
                }
                else
                {
                    // The no-update path touches UI objects, so the work is queued onto the
                    // control's dispatcher at Normal priority.
                    Dispatcher dispatcher = this.Dispatcher;
                    int priority = (int)System.Windows.Threading.DispatcherPriority.Normal;
                    Action action = () =>
                    {
                        //提示用户没有新版本更新
                        AppLogger.ShowMessage(BitmapFactory.Localize("已是最新版本，无需更新."));
                        AppLogger.GetParentWindow((UserControl)this).Close();
                    };
                    dispatcher.BeginInvoke(
                           (System.Windows.Threading.DispatcherPriority)(priority),
                           action);
                }
            }
            catch (Exception excep)
            {
                this.AppLogger.WriteError(excep);
            }
        }
    }
}
