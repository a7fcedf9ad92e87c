using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace App
{
    /// <summary>
    /// The window that hosts a control as a dialog: the control is its Content, and the window
    /// takes the control's size.
    /// </summary>
    public partial class DialogHost : Window
    {
        public DialogHost()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The dialog's top-left corner on the screen. Without it the dialog opens centred on its
        /// owner.
        /// </summary>
        public Point Location
        {
            get
            {
                return new Point(Left, Top);
            }
            set
            {
                WindowStartupLocation = WindowStartupLocation.Manual;
                Left = value.X;
                Top = value.Y;
            }
        }

        /// <summary>
        /// The size the dialog opens at; it then grows to the size of its content.
        /// </summary>
        public System.Windows.Size Size { get; set; } = System.Windows.Size.Empty;

        /// <summary>
        /// The hosted control, for the pages that reach their host from inside it.
        /// </summary>
        public object listPlaylist
        {
            get
            {
                return Content;
            }
        }

        public void CloseDialog()
        {
            Close();
        }

        /// <summary>
        /// Fits the window again to its content, after the content has changed its size.
        /// </summary>
        public void UpdateSkin()
        {
            SizeToContent = SizeToContent.WidthAndHeight;
            UpdateLayout();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            GrowFrom(this, Size);
        }

        /// <summary>
        /// Grows a window that sizes to its content from the given size to its own, in 200 ms,
        /// then lets it follow its content again. An empty size, or animations turned off, leaves
        /// the window as it is.
        /// </summary>
        internal static void GrowFrom(Window window, System.Windows.Size from)
        {
            if (from.IsEmpty || AppSettings.DisableAnimations)
            {
                return;
            }
            double width = window.ActualWidth;
            double height = window.ActualHeight;
            window.SizeToContent = SizeToContent.Manual;
            Grow(window, Window.WidthProperty, from.Width, width);
            Grow(window, Window.HeightProperty, from.Height, height);
        }

        private static void Grow(Window window, DependencyProperty property, double from, double to)
        {
            DoubleAnimation animation = new DoubleAnimation(from, to, TimeSpan.FromMilliseconds(200));
            animation.Completed += delegate
            {
                window.BeginAnimation(property, null);
                window.SizeToContent = SizeToContent.WidthAndHeight;
            };
            window.BeginAnimation(property, animation);
        }
    }
}
