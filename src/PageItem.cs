using System.Windows.Controls;
using System.Windows.Input;

namespace App
{
    /// <summary>
    /// The track row MainWindow adds to its list. It turns clicks into the commands MainWindow's
    /// HandleAction dispatches, and a click on the rating into a request for the rating popup.
    /// </summary>
    public class PageItem : PageElement
    {
        public delegate void BarCommand(string command, string argument, PageElement element);

        public delegate void TooltipHandler(PageItem item, TextBlock label);

        public event BarCommand CommandRequested;

        public event TooltipHandler TooltipRequested;

        public PageItem()
        {
            BodyText.MouseLeftButtonDown += BodyText_MouseLeftButtonDown;
            ShareImage.MouseLeftButtonDown += ShareImage_MouseLeftButtonDown;
            CommentImage.MouseLeftButtonDown += CommentImage_MouseLeftButtonDown;
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            // A click selects the row and a double click plays it.
            if (e.ClickCount == 2)
            {
                RaiseCommand(EmbeddedStrings.ReadEmbeddedString(3200));
            }
            else
            {
                RaiseCommand(EmbeddedStrings.ReadEmbeddedString(3233));
            }
        }

        protected override void OnMouseRightButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseRightButtonUp(e);
            // Opens the row menu at the pointer.
            RaiseCommand(EmbeddedStrings.ReadEmbeddedString(3244));
        }

        private void BodyText_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Handled here so the click does not also select the row.
            e.Handled = true;
            TooltipHandler handler = TooltipRequested;
            if (handler != null)
            {
                handler(this, BodyText);
            }
        }

        // Share and comment are handled here too, so the click does not also select the row.
        private void ShareImage_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            RaiseCommand(EmbeddedStrings.ReadEmbeddedString(3209));
        }

        private void CommentImage_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            RaiseCommand(EmbeddedStrings.ReadEmbeddedString(3220));
        }

        private void RaiseCommand(string command)
        {
            BarCommand handler = CommandRequested;
            if (handler != null)
            {
                handler(command, ToString(), this);
            }
        }
    }
}
