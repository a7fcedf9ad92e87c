/*
 * Shows a short-lived notification window that displays a number, or a red message when that
 * number is zero. The window drifts upward while fading, then closes itself. Callers set the
 * properties before the window loads, because Window_Loaded reads the state and starts everything.
 * On load the window attaches itself to the first open MainWindow, sets its background and
 * horizontal position, and starts a 3-second close timer. It then calls StartAnimation, which
 * fills the text and runs the opacity and Top animations; when the Top animation completes or is
 * removed, the window closes.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace App
{
    /// <summary>
    /// connectupdate.xaml 的交互逻辑
    /// </summary>
    public partial class NotificationWindow : Window
    {
        /// <summary>
        /// Backs CountText; StartAnimation picks the red message branch when this is zero.
        /// </summary>
        decimal number=0;
        string dialogType = "";
        double windowX, windowY;
        System.Windows.FrameworkElement inputElement = null;
        DispatcherTimer closeTimer;//声明对象实例  

        public NotificationWindow()
        {
            InitializeComponent();
        }

        #region 提示信息类型

        public string Dhtype
        {
            get
            {
                return dialogType;
            }

            set
            {
                dialogType = value;
            }
        }
        #endregion
        #region 用于提醒的数字
        public decimal CountText
        {
            get
            {
                return number;
            }

            set
            {
                number = value;
            }
        }
        #endregion
        #region 对话的位置

        public double Windowx
        {
            get
            {
                return windowX;
            }

            set
            {
                windowX = value;
            }
        }

        public double Windowy
        {
            get
            {
                return windowY;
            }

            set
            {
                windowY = value;
            }
        }

        public FrameworkElement AnchorElement
        {
            get
            {
                return inputElement;
            }

            set
            {
                inputElement = value;
            }
        }
        #endregion
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Makes the first open MainWindow the Owner; any exception is swallowed, so the
                // window still shows without an owner.
                for (int i = 0; i < Application.Current.Windows.Count; i++)
                {
                    if (Application.Current.Windows[i].GetType() == typeof(MainWindow))
                    {
                        var tempwin = Application.Current.Windows[i];
                        Owner = tempwin;
                        break;
                    }
                }
            }
            catch
            {
            }
            #region 设置对话框的背景和位置
            // The background image is loaded through ActivationChecker.LoadImage from embedded
            // string 141.
            this.Background = new ImageBrush(new ActivationChecker().LoadImage(EmbeddedStrings.ReadEmbeddedString(141)));
            // Offsets the window by half the gap between TrebleLevelLeft and its own width, from
            // BassLevelLeft: with 100, 400 and width 200 this gives 100 + (400 - 200) / 2 = 200.
            this.Left = MainWindow.BassLevelLeft + (MainWindow.TrebleLevelLeft - this.ActualWidth) / 2;
            #endregion
            closeTimer = new DispatcherTimer();
            // 3000 ms is twice the 1500 ms animation, so this timer closes the window only if the
            // animation's own close has not already happened.
            closeTimer.Interval = new TimeSpan(0, 0, 0, 0, 3000);
            closeTimer.Tick += (s, e1) =>
                {
                    // The timer is disabled before Close so that the tick runs only once.
                    closeTimer.IsEnabled = false;
                    this.Close();
                };
            closeTimer.IsEnabled = true;
            StartAnimation();
        }
        /// <summary>  
        /// 设置提示文字并播放渐隐上移动画。  
        /// </summary>  
        public void StartAnimation()
        {
            double IHeight = 40;
            double BaseTime = 0;
            double txtduring = 1500;//运动时间
            // A zero count shows embedded string 6689 followed by "0" in red; any other value,
            // including negatives, shows the number alone in white.
            if (number == 0)
            {
                messageText.Text = EmbeddedStrings.ReadEmbeddedString(6689) + number.ToString();
                messageText.Foreground = System.Windows.Media.Brushes.Red;
            }
            else
            {
                messageText.Text = CountText.ToString();
                messageText.Foreground = System.Windows.Media.Brushes.White;

            }
            #region 设置一个渐隐动画 
            DoubleAnimation dOpacity = new DoubleAnimation();
            dOpacity.BeginTime = TimeSpan.FromMilliseconds(BaseTime);
            dOpacity.From = 1;
            dOpacity.To = 0.3;
            dOpacity.Duration = new Duration(TimeSpan.FromMilliseconds(txtduring));
            this.BeginAnimation(OpacityProperty, dOpacity);
            #endregion
            #region 设置动作渐变动画
            DoubleAnimation dtop = new DoubleAnimation();
            dtop.BeginTime = TimeSpan.FromMilliseconds(BaseTime);
            // The window starts 10 px above the bottom of the work area and rises IHeight px: with
            // Bottom 1040 and height 100 it moves from 930 to 890.
            dtop.From = System.Windows.SystemParameters.WorkArea.Bottom - this.ActualHeight - 10;
            dtop.To = dtop.From - IHeight;
            dtop.Duration = new Duration(TimeSpan.FromMilliseconds(txtduring));
            dtop.Completed += new EventHandler(tk_Completed);
            // Removing the animation also closes the window, just as completing it does.
            dtop.RemoveRequested += new EventHandler(tk_Completed);
            this.BeginAnimation(Window.TopProperty, dtop);
            #endregion
        }

        /// <summary>
        /// Shared by Completed and RemoveRequested, so either event closes the window.
        /// </summary>
        void tk_Completed(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Runs after the window closes; scans the open windows and stops at the first MainWindow.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            for (int i = 0; i < Application.Current.Windows.Count; i++)
            {
                if (Application.Current.Windows[i].GetType() == typeof(MainWindow))
                {
                    var tempwin = Application.Current.Windows[i];
                    break;
                }
            }
        }
    }
}
