using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace App
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Clearing first lets this run again without adding the same keys a second time.
        /// </summary>
        private void CreateKeyframes()
        {
            var keyframes = AppSettings.Store;
            keyframes.Clear();
            keyframes.Add(EmbeddedStrings.ReadEmbeddedString(4377), AppSettings.Keyframe1);
            keyframes.Add(EmbeddedStrings.ReadEmbeddedString(4386), AppSettings.Keyframe2);
            keyframes.Add(EmbeddedStrings.ReadEmbeddedString(4395), AppSettings.Keyframe3);
            keyframes.Add(EmbeddedStrings.ReadEmbeddedString(4404), AppSettings.Keyframe4);
            keyframes.Add(EmbeddedStrings.ReadEmbeddedString(4413), AppSettings.Keyframe5);
            keyframes.Add(EmbeddedStrings.ReadEmbeddedString(4422), AppSettings.Keyframe6);
            keyframes.Add(EmbeddedStrings.ReadEmbeddedString(4431), AppSettings.Keyframe7);
            keyframes.Add(EmbeddedStrings.ReadEmbeddedString(4440), AppSettings.Keyframe8);
            keyframes.Add(EmbeddedStrings.ReadEmbeddedString(4449), AppSettings.Keyframe9);
            keyframes.Add(EmbeddedStrings.ReadEmbeddedString(4458), AppSettings.Keyframe10);
            keyframes.Add(EmbeddedStrings.ReadEmbeddedString(4469), AppSettings.Keyframe10);
            keyframes.Add(EmbeddedStrings.ReadEmbeddedString(4480), AppSettings.Keyframe1);
            keyframes.Add(EmbeddedStrings.ReadEmbeddedString(4491), AppSettings.Keyframe2);
            keyframes.Add(EmbeddedStrings.ReadEmbeddedString(4502), AppSettings.Keyframe3);
            keyframes.Add(EmbeddedStrings.ReadEmbeddedString(4513), AppSettings.Keyframe4);
            keyframes.Add(EmbeddedStrings.ReadEmbeddedString(4524), AppSettings.Keyframe5);
            keyframes.Add(EmbeddedStrings.ReadEmbeddedString(4535), AppSettings.Keyframe6);
            keyframes.Add(EmbeddedStrings.ReadEmbeddedString(4546), AppSettings.Keyframe7);
            keyframes.Add(EmbeddedStrings.ReadEmbeddedString(4557), AppSettings.Keyframe8);
            keyframes.Add(EmbeddedStrings.ReadEmbeddedString(4568), AppSettings.Keyframe9);
            keyframes.Add(EmbeddedStrings.ReadEmbeddedString(4579), AppSettings.Keyframe1);
            keyframes.Add(EmbeddedStrings.ReadEmbeddedString(4590), AppSettings.Keyframe2);
            keyframes.Add(EmbeddedStrings.ReadEmbeddedString(4601), AppSettings.Keyframe3);
            keyframes.Add(EmbeddedStrings.ReadEmbeddedString(4612), AppSettings.Keyframe4);
            keyframes.Add(EmbeddedStrings.ReadEmbeddedString(4623), AppSettings.Keyframe5);
            keyframes.Add(EmbeddedStrings.ReadEmbeddedString(4634), AppSettings.Keyframe6);
            keyframes.Add(EmbeddedStrings.ReadEmbeddedString(4645), AppSettings.Keyframe7);
            keyframes.Add(EmbeddedStrings.ReadEmbeddedString(4656), AppSettings.Keyframe8);
            keyframes.Add(EmbeddedStrings.ReadEmbeddedString(4667), AppSettings.Keyframe9);
            keyframes.Add(EmbeddedStrings.ReadEmbeddedString(4678), AppSettings.Keyframe10);
            keyframes.Add(EmbeddedStrings.ReadEmbeddedString(4689), AppSettings.Keyframe1);
            keyframes.Add(EmbeddedStrings.ReadEmbeddedString(4700), AppSettings.Keyframe2);
            keyframes.Add(EmbeddedStrings.ReadEmbeddedString(4711), AppSettings.Keyframe3);
            keyframes.Add(EmbeddedStrings.ReadEmbeddedString(4722), AppSettings.Keyframe4);
            keyframes.Add(EmbeddedStrings.ReadEmbeddedString(4733), AppSettings.Keyframe5);
            keyframes.Add(EmbeddedStrings.ReadEmbeddedString(4744), AppSettings.Keyframe6);
            keyframes.Add(EmbeddedStrings.ReadEmbeddedString(4755), AppSettings.Keyframe7);
            keyframes.Add(EmbeddedStrings.ReadEmbeddedString(4766), AppSettings.Keyframe8);
            keyframes.Add(EmbeddedStrings.ReadEmbeddedString(4777), AppSettings.Keyframe9);
            keyframes.Add(EmbeddedStrings.ReadEmbeddedString(4788), AppSettings.Keyframe10);
        }

        private void Image_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // isAnimating is false only in the full view, so this branch shrinks to the card.
                // BuildCardLayout sets it to true, which sends the next click to the restore
                // branch below.
                if (!isAnimating)
                {
                    // Size and position are captured before the animation so BuildCardLayout can
                    // center the card on the old window.
                    initialWidth = ActualWidth;
                    initialHeight = ActualHeight;
                    initialLeft = Left;
                    initialTop = Top;
                    animator.AnimateScale(this, this, 400, new Point(.5, .5), 1, 0);
                    // Removing before adding keeps exactly one subscription, so repeated clicks
                    // never run the handler twice per completion.
                    animator.Completed -= BuildCardLayout;
                    animator.Completed += BuildCardLayout;
                    MiniReally(true);
                    return;
                }
                animator.AnimateScale(this, this, 200, new Point(.5, 5.0 / 6.0), 1, 0);
                animator.Completed -= RefreshLayout;
                animator.Completed += RefreshLayout;
                MiniReally(false);
            }
            catch (Exception ex)
            {
                errorLog.WriteLog(ex);
            }
        }

        private void BuildCardLayout()
        {
            try
            {
                // Already in card mode; building again would stack a second card.
                if (isAnimating)
                    return;
                for (var i = 0; i < Plot.Children.Count; i++)
                {
                    Plot.Children[i].Visibility = Visibility.Collapsed;
                    // Every child is collapsed, and any earlier card is removed so only the new
                    // one is left.
                    if (Plot.Children[i].GetType() == typeof(CarouselControl2))
                    {
                        Plot.Children.RemoveAt(i);
                        // After RemoveAt the next child shifts into index i; stepping back keeps
                        // it from being skipped.
                        i--;
                    }
                }

                Width = 180;
                Height = 160;
                card = new CarouselControl2();

                card.Width = 180;
                card.Height = 160;
                card.IsHighlighted = cacheEnabled;
                Frame.Background = new SolidColorBrush(Colors.Transparent);
                card.ItemsCanvas.MouseLeftButtonDown -= cavmain_MouseLeftButtonDown;
                card.ItemsCanvas.MouseLeftButtonDown += cavmain_MouseLeftButtonDown;
                // This centers the new size on the old one, e.g. 600 wide shrinking to 180 moves
                // Left right by 210.
                Left = initialLeft + (initialWidth - Width) / 2;
                // The card ends up a further 80 above the vertical center.
                Top = initialTop + (initialHeight - Height) / 2 - 80;
                card.ButtonClick -= Connect;
                card.ButtonClick += Connect;
                Plot.Children.Add(card);
                RenderTransform = null;
                // This is the card-mode flag read by the click handler, not a sign that an
                // animation is running.
                isAnimating = true;
                // Unsubscribing keeps a later Completed, such as the restore, from rebuilding the
                // card.
                animator.Completed -= BuildCardLayout;
            }
            catch (Exception ex)
            {
                errorLog.WriteLog(ex);
            }
        }

        /// <summary>
        /// The 180 by 160 card is not for resizing: while it shows, the resize handles that
        /// ResizeAdorner puts on LayoutRoot are hidden, and they come back with the full view.
        /// </summary>
        private void MiniReally(bool mini)
        {
            foreach (UIElement child in LayoutRoot.Children)
            {
                if (child is System.Windows.Controls.Primitives.Thumb)
                {
                    child.Visibility = mini ? Visibility.Collapsed : Visibility.Visible;
                }
            }
        }

        private void cavmain_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // OriginalSource is the innermost element hit, so clicks on the card's items do not
            // pass this check. The exact type comparison also excludes subclasses of Canvas.
            if (e.OriginalSource.GetType() == typeof(Canvas) && (e.OriginalSource as Canvas).Name == "cavview")
            {
                dataStore.Visibility = Visibility.Hidden;
                card.AutoPlay = false;
            }
        }
    }
}
