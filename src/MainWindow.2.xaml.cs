/*
 * Handles mouse input for playlist entries and a file-selection popup in the main window, and adds
 * files to a playlist. Hover handlers paint a PlaylistView with brushAccent and restore
 * brushBackground on leave, skipping the item held in pageItems. Clicking the left canvas either
 * builds a FileSelectionView under canvasProgress and sets contentLoaded, or, if contentLoaded is
 * already set, calls ResetImageAnimation. AddFilesSub loads files into the chart and can show a
 * count notification beside the list.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace App
{
    public partial class MainWindow : Window
    {
        private void tb_MouseLeave(object sender, MouseEventArgs e)
        {
            var item = sender as PlaylistView;
            // Reference comparison: the item held in pageItems keeps its highlight.
            if (pageItems != item)
            {
                // Unlike the enter handler, leaving also spares currentSegment, so it keeps its
                // highlight.
                if (currentSegment != item)
                {
                    item.mainTextBlock.Background = brushBackground;
                    item.Effect = null;
                }
            }
        }

        private void tb_MouseEnter(object sender, MouseEventArgs e)
        {
            // No highlighting at all while isHoverSuppressed is set.
            if (isHoverSuppressed) return;
            var item = sender as PlaylistView;
            if (pageItems != item)
            {
                item.mainTextBlock.Background = brushAccent;
            }
        }

        private void cavleftset_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (!contentLoaded)
                {
                    string title = EmbeddedStrings.ReadEmbeddedString(2889);
                    // Earlier popups are removed before a new one is added.
                    for (var i = 0; i < Plot.Children.Count; i++)
                    {

                        if (Plot.Children[i].GetType() == typeof(FileSelectionView))
                        {
                            Plot.Children.RemoveAt(i);
                            // Stepping back rechecks the index the next child shifted into, e.g.
                            // popups at 3 and 4: removing 3 moves the other to 3, which is then
                            // checked again.
                            i--;
                        }
                    }
                    if (isShuffleEnabled)
                    {
                        // Clearing the flag first means the 500, 0 to 90 animation of previewImage
                        // runs only once, with MarkInitialized run on completion.
                        isShuffleEnabled = false;

                        animator.Animate(previewImage, this, 500, 0.0, 90.0);
                        animator.AnimationCompleted += MarkInitialized;

                    }
                    pageLoader = new FileSelectionView();
                    pageLoader.WindowHandle = outputHandle;
                    // Files chosen in the popup are routed to ProcessCommand.
                    pageLoader.FileAdded += new FileSelectionView.FileAddedHandler(ProcessCommand);
                    // A z-index of 2000 keeps the popup above the other Plot children.
                    Panel.SetZIndex(pageLoader, 2000);
                    pageLoader.Width = 260.0;
                    pageLoader.Height = 240.0;
                    pageLoader.Tag = title;
                    int index = pageItems.PlaylistId;
                    pageLoader.Listid = index.ToString();
                    pageLoader.MouseLeftButtonDown += lf_PreviewMouseLeftButtonDown;
                    
                    // Both handlers are attached, so clicks inside the popup also reach
                    // lf_PreviewMouseLeftButtonDown.
                    pageLoader.PreviewMouseLeftButtonDown += lf_PreviewMouseLeftButtonDown;

                    Plot.Children.Add(pageLoader);
                    Canvas.SetLeft(pageLoader, Canvas.GetLeft(canvasProgress));
                    // Placed just below canvasProgress, overlapping it by 5.
                    Canvas.SetTop(pageLoader, Canvas.GetTop(canvasProgress) + canvasProgress.ActualHeight - 5.0);
                    // If 260 does not fit, shift left: Plot width 600 and left 400 gives 260 >
                    // 200, so left becomes 600 - 260 - 5 = 335.
                    if (pageLoader.Width > (Plot.ActualWidth - Canvas.GetLeft(pageLoader)))
                    {
                        Canvas.SetLeft(pageLoader, Plot.ActualWidth - pageLoader.Width - 5.0);
                    }
                    pageLoader.Show();
                    // The next click on the canvas takes the ResetImageAnimation branch.
                    contentLoaded = true;
                }
                else
                {
                    ResetImageAnimation();
                }

            }
            catch (Exception ex)
            {
                // Errors are logged, not rethrown.
                errorLog.LogException(ex);

            }


        }

        private void lf_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (contentLoaded)
            {              
                ResetImageAnimation();
            }
        }

        private void AddFilesSub(ArrayList text, PlaylistView lb, bool isSong)
        {

            try
            {
                ArrayList list1 = text;
                NotificationWindow notice;
                Point point;
                int index = lb.PlaylistId;
                // The chart is loaded under the playlist id as a string.
                LoadChart(list1, index.ToString(), isSong);               
                SetPageLabel(lb, text.Count);
                if (!AppSettings.DisableNotifications)
                {
                    notice = new NotificationWindow();
                    // The notice appears only when the window is loaded or isSong is set, and no
                    // animation runs.
                    if (this.IsLoaded || isSong)
                    {
                        if (!isAnimating)
                        {
                            point = lb.TranslatePoint(new Point(0.0, 0.0), this);
                            Size size = ActivationChecker.GetLargeSquare(lb.mainCanvas, lb.mainTextBlock, lb.mainTextBlock.Text);
                            notice.CountText = text.Count;
                            // Window Left/Top plus the list's offset give screen coordinates.
                            notice.Left = this.Left + point.X;
                            notice.Top = this.Top + point.Y;
                            notice.AnchorElement = lb;
                            notice.Show();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                errorLog.LogException(ex);
            }
        }
    }
}
