using System.Windows;
using System.Windows.Controls;

namespace App
{
    /// <summary>
    /// The volume popup. Every change of its slider, 0 to 100, is handed to MainWindow, whether the
    /// user moved it or code set it.
    /// </summary>
    public partial class FooterPanelView : UserControl
    {
        public delegate void ActionRequestedHandler(double volume);

        public event ActionRequestedHandler ActionRequested;

        private Animator animator = new Animator();

        public FooterPanelView()
        {
            InitializeComponent();
            animator.FadeOutCompleted += OnHideCompleted;
        }

        /// <summary>
        /// Shrinks the popup back into the button it grew from, then hides it. MainWindow grows it
        /// only when animations are on, so it shrinks only then too.
        /// </summary>
        public void Hide()
        {
            if (AppSettings.DisableAnimations)
            {
                OnHideCompleted();
                return;
            }
            animator.FadeOut(this, this, 100, new Point(0d, 0.5), 1d, 0d);
        }

        private void OnHideCompleted()
        {
            Visibility = Visibility.Hidden;
        }

        private void volumeSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            ActionRequestedHandler handler = ActionRequested;
            if (handler != null)
            {
                handler(e.NewValue);
            }
        }
    }
}
