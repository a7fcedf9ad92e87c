using System;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace App
{
    /// <summary>
    /// The desktop lyrics and mini controller window: it stays on top, shows the playing track,
    /// its time and notices, and hands its buttons and keys to the main window through
    /// CommandReceived, KeyPressed and HideRequested.
    /// </summary>
    public partial class ChildWindow : Window
    {
        public delegate void HideRequestedHandler();
        public delegate void CommandReceivedHandler(string command);
        public delegate void KeyPressedHandler(KeyEventArgs e);

        /// <summary>
        /// The close button was clicked.
        /// </summary>
        public event HideRequestedHandler HideRequested;

        /// <summary>
        /// A transport button was clicked; the command is the one the main window compares with.
        /// </summary>
        public event CommandReceivedHandler CommandReceived;

        /// <summary>
        /// A key was pressed while this window had the focus.
        /// </summary>
        public event KeyPressedHandler KeyPressed;

        /// <summary>
        /// The track line. IsLive while it follows a playing track; only then does SetTime show
        /// the position.
        /// </summary>
        public class LyricChart
        {
            public bool IsLive;
        }

        /// <summary>
        /// IsUpdated is set once TrackPath, TrackTitle and TrackArtist hold a new track;
        /// ScheduleTagUpdate shows them and clears it.
        /// </summary>
        public class TrackState
        {
            public bool IsUpdated;
        }

        public readonly LyricChart Chart = new LyricChart();
        public readonly TrackState State = new TrackState();

        public string TrackPath { get; set; } = "";
        public string TrackTitle { get; set; } = "";
        public string TrackArtist { get; set; } = "";

        private DateTime noticeFrom;
        private DateTime noticeUntil;
        private DispatcherTimer noticeTimer = new DispatcherTimer();

        public ChildWindow()
        {
            InitializeComponent();
            noticeTimer.Interval = TimeSpan.FromMilliseconds(500);
            noticeTimer.Tick += NoticeTimer_Tick;
        }

        /// <summary>
        /// Applies the compact setting, when the window loads and when the setting changes: compact
        /// shows the controller row only, otherwise the track or notice line is shown under it.
        /// </summary>
        public void Refresh(object sender, EventArgs e)
        {
            LinePanel.Visibility = AppSettings.IsCompact ? Visibility.Collapsed : Visibility.Visible;
        }

        /// <summary>
        /// Shows the track that TrackPath, TrackTitle and TrackArtist hold, if it is new, and
        /// follows it from now on.
        /// </summary>
        public void ScheduleTagUpdate()
        {
            if (!State.IsUpdated)
            {
                return;
            }
            State.IsUpdated = false;
            TrackTitleText.Text = TrackTitle;
            TrackArtistText.Text = TrackArtist;
            TrackPanel.ToolTip = TrackPath;
            Chart.IsLive = true;
        }

        /// <summary>
        /// A track has started: the line follows it and the time starts again.
        /// </summary>
        public void Start()
        {
            Chart.IsLive = true;
            TimeText.Text = "";
        }

        /// <summary>
        /// Shows the position of the playing track.
        /// </summary>
        public void SetTime(string time)
        {
            if (Chart.IsLive)
            {
                TimeText.Text = time;
            }
        }

        /// <summary>
        /// Shows text in place of the track line from one time until another.
        /// </summary>
        public void ShowNotice(string text, DateTime from, DateTime until)
        {
            NoticeText.Text = text;
            noticeFrom = from;
            noticeUntil = until;
            NoticeTimer_Tick(null, null);
            noticeTimer.Start();
        }

        /// <summary>
        /// Shows the text of a file in place of the track line from one time until another; a
        /// missing file shows nothing.
        /// </summary>
        public void LoadRange(string path, DateTime from, DateTime until)
        {
            if (!File.Exists(path))
            {
                return;
            }
            ShowNotice(File.ReadAllText(path, EncodingDetector.DetectFileEncoding(path)), from, until);
        }

        /// <summary>
        /// Fades the window out and hides it, so that it can be shown again.
        /// </summary>
        public void CloseWithAnimation()
        {
            noticeTimer.Stop();
            if (AppSettings.DisableAnimations)
            {
                Hide();
                return;
            }
            DoubleAnimation fade = new DoubleAnimation(1, 0, TimeSpan.FromMilliseconds(200));
            fade.Completed += delegate
            {
                Hide();
                BeginAnimation(OpacityProperty, null);
            };
            BeginAnimation(OpacityProperty, fade);
        }

        private void NoticeTimer_Tick(object sender, EventArgs e)
        {
            DateTime now = DateTime.Now;
            bool showing = now >= noticeFrom && now < noticeUntil;
            NoticeText.Visibility = showing ? Visibility.Visible : Visibility.Collapsed;
            TrackPanel.Visibility = showing ? Visibility.Collapsed : Visibility.Visible;
            if (now >= noticeUntil)
            {
                noticeTimer.Stop();
            }
        }

        private void SendCommand(string command)
        {
            if (CommandReceived != null)
            {
                CommandReceived(command);
            }
        }

        private void PlayButton_Click(object sender, RoutedEventArgs e)
        {
            SendCommand(EmbeddedStrings.ReadEmbeddedString(3200));
        }

        private void NextButton_Click(object sender, RoutedEventArgs e)
        {
            SendCommand(EmbeddedStrings.ReadEmbeddedString(4150));
        }

        private void PreviousButton_Click(object sender, RoutedEventArgs e)
        {
            SendCommand(EmbeddedStrings.ReadEmbeddedString(4159));
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            if (HideRequested != null)
            {
                HideRequested();
            }
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (KeyPressed != null)
            {
                KeyPressed(e);
            }
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }
    }
}
