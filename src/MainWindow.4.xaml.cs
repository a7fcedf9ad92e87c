/*
 * Deletes a row from a list and its database and moves the current position through the played
 * table. DisplayPage runs the delete, renumbers the rows that follow and keeps currentIndex in
 * step with the shift. It then fades the element out and updates the list's count label.
 * MoveToNextPage and MoveToPreviousPage choose the next index from displayMode: forward with a
 * stop at the end, forward with wrap, random, or a refresh in place. They call ResetViewer when
 * the table is empty or a Starting-mode run passes its last row. ResetViewer frees the BASS stream
 * and returns every indicator to idle, with currentIndex and fallbackIndex at -1.
 */
namespace App
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;

    using Un4seen.Bass;

    public partial class MainWindow : Window
    {
        /// <summary>
        /// Works through the steps in order; an exception stops the remaining steps and is only
        /// logged, never rethrown.
        /// </summary>
        private void DisplayPage(PageElement element, bool playImmediate)
        {
            // The closure carries the element and this window to the fade-out completion handler,
            // which runs after the fade ends.
            ElementClosure closure = new ElementClosure();
            closure.element = element;
            closure.owner = this;

            try
            {
                SqliteHelper.ExecuteNonQuery(string.Format(EmbeddedStrings.ReadEmbeddedString(3686), element.ItemId));
                // TabIndex is used as the row position, so it must match the element's place in
                // the columnName table when this is called.
                dataSet.Tables[columnName].Rows.RemoveAt(element.TabIndex);

                // Only rows from the removed position on are renumbered, because earlier rows keep
                // their numbers. Each number is formatted against the new count: with 4 rows left,
                // the row now at index 2 gets FormatPageNumber(4, 3).
                for (int i = element.TabIndex; i < dataSet.Tables[columnName].Rows.Count; i++)
                {
                    dataSet.Tables[columnName].Rows[i][EmbeddedStrings.ReadEmbeddedString(2362)] = FormatPageNumber(dataSet.Tables[columnName].Rows.Count, i + 1);
                }

                // The index fixes apply only when the edited table is also the one being played.
                if (columnName == tableName)
                {
                    // When the current row is the fallback row, the index steps back one and
                    // MoveToNextPage picks by mode. In Starting mode with 5 rows and current index
                    // 4, the removal leaves 4 rows and index 3; since 3 is not below 4 - 1, the
                    // viewer resets.
                    if (currentIndex == fallbackIndex)
                    {
                        currentIndex--;
                        MoveToNextPage();
                    }
                    // Rows after the removed one have shifted up by one, so the current index
                    // moves with its track, unless a row of the new list was just chosen by
                    // the branch above.
                    else if (element.TabIndex < currentIndex)
                    {
                        currentIndex--;
                    }
                }

                // ApplyElementScale is subscribed before FadeOut starts, so the closure's handler
                // is attached when the fade completes.
                animator.FadeOutCompleted += new Animator.AnimationCompletedHandler(closure.ApplyElementScale);
                animator.FadeOut(element, this, 300, new Point(0, 0), 1, 0);

                if (!AppSettings.DisableNotifications)
                {
                    NotificationWindow notification = new NotificationWindow();

                    // A notification appears only when the window is active or playImmediate is
                    // set, and never while isAnimating. It is placed at pageItems' top-left
                    // corner, offset by the window's Left and Top.
                    if (this.IsActive || playImmediate)
                    {
                        if (!isAnimating)
                        {
                            Point position = pageItems.TranslatePoint(new Point(0, 0), this);
                            Size size = ActivationChecker.ComputeSize(pageItems.ActualWidth, pageItems.ActualHeight, pageItems.FontFamily.LineSpacing);

                            notification.CountText = new decimal(-1);
                            notification.Left = this.Left + position.X;
                            notification.Top = this.Top + position.Y;
                            notification.AnchorElement = pageItems;
                            notification.Show();
                        }
                    }
                }

                // Label example: ItemCount 3 becomes 2, and the text joins the list name, a
                // separator, 2 and a suffix. At 0 only the name is shown.
                pageItems.ItemCount = pageItems.ItemCount - 1;

                if (pageItems.ItemCount > 0)
                {
                    pageItems.DisplayText = string.Concat(new object[] { pageItems.PlaylistName, EmbeddedStrings.ReadEmbeddedString(2758), pageItems.ItemCount, EmbeddedStrings.ReadEmbeddedString(2761) });
                }
                else
                {
                    pageItems.DisplayText = pageItems.PlaylistName;
                }
            }
            catch (Exception error)
            {
                errorLog.LogException(error);
            }
        }

        /// <summary>
        /// Returns playback and every indicator to idle; an exception is logged and the remaining
        /// steps are skipped.
        /// </summary>
        private void ResetViewer()
        {
            try
            {
                // The channel is stopped and then its stream freed; neither result is checked.
                bool stopped = Bass.BASS_ChannelStop(streamHandle);
                bool freed = Bass.BASS_StreamFree(streamHandle);

                PreviewImage.Source = DefaultCoverImage;
                // The current row gets its parity brush back before currentIndex is set to -1
                // below, because after that the row is no longer known.
                ApplyRowBrush(currentIndex, BrushForParity(currentIndex));

                // Every thumbnail loses its header highlight and icon.
                for (int i = 0; i < thumbnailPanel.Children.Count; i++)
                {
                    PageElement file = thumbnailPanel.Children[i] as PageElement;
                    file.cHeaderPanel.Background = null;
                    file.Icon.Visibility = System.Windows.Visibility.Hidden;
                }

                logoImage.Source = errorLog.LoadImage(EmbeddedStrings.ReadEmbeddedString(3759));

                // The second window's logo and the notice below are touched only when cacheEnabled
                // is set.
                if (cacheEnabled)
                {
                    commandBindings.logoImage.Source = errorLog.LoadImage(EmbeddedStrings.ReadEmbeddedString(3784));
                }

                Marker.progressFill.Width = 0;
                statusText.Text = "";
                currentPath = "";
                PreviewImage.Cursor = Cursors.Arrow;
                Marker.IsEnabled = false;
                IsLocked = false;
                autoAdvanceTimer.Enabled = false;
                // -1 means no current row, so the next forward step in Starting or Running mode
                // lands on row 0.
                currentIndex = -1;
                fallbackIndex = -1;

                ViewportOffset.Visibility = System.Windows.Visibility.Hidden;
                ViewportOffset.Clear();
                TargetPosition.Visibility = System.Windows.Visibility.Hidden;

                if (cacheEnabled)
                {
                    ChildWindow child = commandBindings;
                    string text = string.Concat(AppSettings.DataDirectory, BitmapFactory.GetText(EmbeddedStrings.ReadEmbeddedString(3803)));
                    DateTime start = DateTime.Now;
                    DateTime now = DateTime.Now;
                    // The notice runs from now until 10 seconds later.
                    child.ShowNotice(text, start, now.AddSeconds(10));
                }
            }
            catch (Exception error)
            {
                errorLog.LogException(error);
            }
        }

        /// <summary>
        /// Picks the next row by displayMode; an empty table resets the viewer and returns at once.
        /// </summary>
        private void MoveToNextPage()
        {
            try
            {
                if (dataSet.Tables[tableName].Rows.Count == 0)
                {
                    ResetViewer();
                    return;
                }

                // Starting steps forward without wrapping. With 5 rows, index 3 becomes 4, and at
                // index 4 the viewer resets instead.
                if (displayMode == DisplayMode.Starting)
                {
                    if (currentIndex < dataSet.Tables[tableName].Rows.Count - 1)
                    {
                        if (currentIndex > -1)
                        {
                            // Before moving, the row being left gets its alternating parity brush
                            // back.
                            ApplyRowBrush(currentIndex, BrushForParity(currentIndex));
                        }

                        // fallbackIndex is cleared once the current row moves off it, so it
                        // matches only while that row stays current.
                        if (currentIndex == fallbackIndex)
                        {
                            fallbackIndex = -1;
                        }

                        currentIndex++;
                        RefreshTrackView();
                    }
                    else
                    {
                        ResetViewer();
                    }
                }

                // None keeps the index and only refreshes the view.
                if (displayMode == DisplayMode.None)
                {
                    RefreshTrackView();
                }

                if (displayMode == DisplayMode.Stopped)
                {
                    if (currentIndex > -1)
                    {
                        ApplyRowBrush(currentIndex, BrushForParity(currentIndex));
                    }

                    if (currentIndex == fallbackIndex)
                    {
                        fallbackIndex = -1;
                    }

                    // The upper bound of Random.Next is exclusive, so the result lies in 0 to
                    // count - 1 and may repeat the same row.
                    currentIndex = random.Next(0, dataSet.Tables[tableName].Rows.Count);
                    RefreshTrackView();
                }

                // Running wraps around: with 5 rows, index 4 becomes 5 and then 0.
                if (displayMode == DisplayMode.Running)
                {
                    if (currentIndex > -1)
                    {
                        ApplyRowBrush(currentIndex, BrushForParity(currentIndex));
                    }

                    if (currentIndex == fallbackIndex)
                    {
                        fallbackIndex = -1;
                    }

                    currentIndex++;

                    if (currentIndex >= dataSet.Tables[tableName].Rows.Count)
                    {
                        currentIndex = 0;
                    }

                    RefreshTrackView();
                }
            }
            catch (Exception error)
            {
                errorLog.LogException(error);
            }
        }

        /// <summary>
        /// Steps backward. Every mode except Stopped clamps at 0 instead of wrapping, while Stopped
        /// picks a random row just as MoveToNextPage does.
        /// </summary>
        private void MoveToPreviousPage()
        {
            try
            {
                if (dataSet.Tables[tableName].Rows.Count == 0)
                {
                    ResetViewer();
                    return;
                }

                if (displayMode != DisplayMode.Stopped)
                {
                    if (currentIndex > -1)
                    {
                        ApplyRowBrush(currentIndex, BrushForParity(currentIndex));
                    }

                    if (currentIndex == fallbackIndex)
                    {
                        fallbackIndex = -1;
                    }

                    // From 0 the index becomes -1 and is clamped back to 0, so the first row is
                    // refreshed again; from -1 it likewise ends at 0.
                    currentIndex--;

                    if (currentIndex < 0)
                    {
                        currentIndex = 0;
                    }

                    RefreshTrackView();
                }

                if (displayMode == DisplayMode.Stopped)
                {
                    if (currentIndex > -1)
                    {
                        ApplyRowBrush(currentIndex, BrushForParity(currentIndex));
                    }

                    if (currentIndex == fallbackIndex)
                    {
                        fallbackIndex = -1;
                    }

                    currentIndex = random.Next(0, dataSet.Tables[tableName].Rows.Count);
                    RefreshTrackView();
                }
            }
            catch (Exception error)
            {
                errorLog.LogException(error);
            }
        }
    }
}
