using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace App
{
    /// <summary>
    /// The main menu popup. A click on an item closes the menu and reports the item's name.
    /// </summary>
    public partial class CoverRendererView : UserControl
    {
        public delegate void CommandRequestedHandler(string itemName);

        public event CommandRequestedHandler CommandRequested;

        private Animator animator = new Animator();

        public CoverRendererView()
        {
            InitializeComponent();
            animator.FadeOutCompleted += OnHideCompleted;
        }

        /// <summary>Drops the menu down from its top edge.</summary>
        public void Show()
        {
            Visibility = Visibility.Visible;
            animator.FadeIn(this, this, 200, new Point(0.5, 0d));
        }

        public void Hide()
        {
            animator.FadeOut(this, this, 200, new Point(0.5, 0d), 1d, 0d);
        }

        private void OnHideCompleted()
        {
            Visibility = Visibility.Hidden;
        }

        private void Item_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Taken on the press: the window's PreviewMouseLeftButtonDown starts hiding the menu
            // then, so the release would land on another item or none. The menu is closed first,
            // because the command may open a modal dialog.
            Hide();
            CommandRequestedHandler handler = CommandRequested;
            if (handler != null)
            {
                handler(((FrameworkElement)sender).Name);
            }
        }
    }
}
