/*
 * Dispatches UI commands for the playlist shown in pageItems: adding files, renaming it, deleting
 * it, or clearing its entries. ProcessCommand compares the command against several embedded
 * strings and keeps the SQLite rows, the EntryPanel views and the in-memory dataSet tables in step
 * with one another. When the affected table is the one named by tableName, currentIndex and
 * fallbackIndex are reset to -1. SetPageLabel rebuilds a view's "name plus count" label after its
 * count changes, and ResetImageAnimation returns the preview image to its starting state.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Collections;
using System.Data.SQLite;
namespace App
{
    public partial class MainWindow : Window
    {
        #region 主体函数

        /// <summary>
        /// The branches are separate if statements rather than an else chain, so each comparison is
        /// checked in turn. Any exception from the database or UI work is caught at the end and
        /// reported through errorLog.ShowError instead of propagating.
        /// </summary>
        private void ProcessCommand(string command, ArrayList files)
        {
            try
            {
                if (command == EmbeddedStrings.ReadEmbeddedString(1378))
                {
                    if (files.Count > 0)
                    {
                        // Files are added only when the list is non-empty.
                        AddFilesSub(files, pageItems, false);
                    }
                }
                DialogHost dialog;
                PlaylistInputControl input;
                string exsisting;

                int i;

                PlaylistView f, p;

                NotificationWindow notice;
                Point position;
                if (command == EmbeddedStrings.ReadEmbeddedString(2906))
                {
                    dialog = new DialogHost();
                    input = new PlaylistInputControl();
                    input.IsNewPlaylist = false;
                    input.OriginalName = pageItems.PlaylistName;
                    dialog.Content = input;
                    dialog.Owner = this;


                    // ShowDialog blocks until the dialog closes, so InputText is read only after
                    // the user has finished.
                    dialog.ShowDialog();
                    // An empty name, or one equal to the current name, is treated as a cancel, and
                    // no database call is made.
                    if (input.InputText != "")
                        if (input.InputText != input.OriginalName)
                        {
                            // Quotes in the new name are escaped before it is concatenated into
                            // the query text. The rename proceeds only when the scalar result
                            // equals the expected embedded value; otherwise the user gets a
                            // formatted message that includes the name.
                            exsisting = SqliteHelper.QueryScalar(EmbeddedStrings.ReadEmbeddedString(1279),
                                EmbeddedStrings.ReadEmbeddedString(2811) + SqliteHelper.EscapeQuotes(input.InputText) + EmbeddedStrings.ReadEmbeddedString(1238),
                                EmbeddedStrings.ReadEmbeddedString(2736));

                            if (exsisting == EmbeddedStrings.ReadEmbeddedString(1276))
                            {
                                SqliteHelper.Update(EmbeddedStrings.ReadEmbeddedString(1279),
                                    EmbeddedStrings.ReadEmbeddedString(2919) + SqliteHelper.EscapeQuotes(input.InputText) + EmbeddedStrings.ReadEmbeddedString(1238),
                                    string.Format(EmbeddedStrings.ReadEmbeddedString(2709), pageItems.PlaylistId));
                                pageItems.PlaylistName = input.InputText;
                                if (pageItems.ItemCount > 0)
                                {
                                    // The label uses the same prefix and suffix strings as
                                    // SetPageLabel, so a count of 5 gives the name, then the
                                    // prefix, then "5", then the suffix.
                                    pageItems.DisplayText = string.Concat(new object[] { input.InputText, EmbeddedStrings.ReadEmbeddedString(2758),
                                        pageItems.ItemCount, EmbeddedStrings.ReadEmbeddedString(2761) });
                                }
                                else
                                {
                                    pageItems.DisplayText = input.InputText;
                                }
                            }
                            else
                            {
                                errorLog.ShowMessage(string.Format(BitmapFactory.Translate(EmbeddedStrings.ReadEmbeddedString(2940)), input.InputText));
                            }
                        }
                }
                if (command == EmbeddedStrings.ReadEmbeddedString(2959))
                {
                    // With three or fewer children in EntryPanel, deletion is refused and the
                    // method returns at once.
                    if (EntryPanel.Children.Count <= 3)
                    {
                        errorLog.ShowMessage(BitmapFactory.Translate(EmbeddedStrings.ReadEmbeddedString(2974)));
                        return;
                    }
                    if (errorLog.Confirm(BitmapFactory.Translate(EmbeddedStrings.ReadEmbeddedString(2993))))
                    {
                        // Both statements run before the view and its table are removed, so if
                        // either one throws, the UI is left unchanged.
                        SqliteHelper.ExecuteNonQuery(string.Format(EmbeddedStrings.ReadEmbeddedString(3012), pageItems.PlaylistId));
                        SqliteHelper.ExecuteNonQuery(string.Format(EmbeddedStrings.ReadEmbeddedString(3093), pageItems.PlaylistId));
                        EntryPanel.Children.Remove(pageItems);
                        dataSet.Tables.Remove(dataSet.Tables[columnName]);
                        // The remaining views are renumbered so that each Tag matches its new
                        // index. For example, removing index 1 from tags 0–3 leaves tags 0, 1 and
                        // 2.
                        i = 0;
                        while (i < EntryPanel.Children.Count)
                        {
                            f = EntryPanel.Children[i] as PlaylistView;
                            f.Tag = i;
                            i++;
                        }
                        // If the deleted playlist was the active table, playback indices are reset
                        // and tableName is rebuilt from the first remaining playlist's id.
                        if (columnName == tableName)
                        {
                            fallbackIndex = -1;
                            currentIndex = -1;
                            p = EntryPanel.Children[0] as PlaylistView;
                            tableName = string.Format(EmbeddedStrings.ReadEmbeddedString(2128), p.PlaylistId);
                        }
                        // Selects the first playlist by calling the click handler directly, with
                        // null event args.
                        tb_MouseLeftButtonDown(EntryPanel.Children[0], null);
                    }
                }

                if (command == EmbeddedStrings.ReadEmbeddedString(3162))
                {
                    if (errorLog.Confirm(BitmapFactory.Translate(EmbeddedStrings.ReadEmbeddedString(3181))))
                    {
                        // Clearing runs the same statement as the first delete step but keeps the
                        // playlist itself, then resets its count and label to the bare name.
                        SqliteHelper.ExecuteNonQuery(string.Format(EmbeddedStrings.ReadEmbeddedString(3012), pageItems.PlaylistId));
                        pageItems.DisplayText = pageItems.PlaylistName;
                        pageItems.ItemCount = 0;
                        // The notification appears only when not in silent mode, the window is
                        // visible and no animation is running. It is placed at pageItems' top-left
                        // corner, translated into window coordinates and offset by the window's
                        // position.
                        if (!AppSettings.SilentMode && this.IsVisible && !isAnimating)
                        {
                            notice = new NotificationWindow();
                            position = pageItems.TranslatePoint(new Point(0d, 0d), this);
                            ActivationChecker.MeasureText(pageItems.DisplayText, pageItems.FontSize, pageItems.FontFamily.Source);
                            // This reads the thumbnail count, so it must run before the panel is
                            // cleared below.
                            notice.Margin = new Thickness(-thumbnailPanel.Children.Count);
                            notice.Left = this.Left + position.X;
                            notice.Top = this.Top + position.Y;
                            notice.AnchorElement = pageItems;
                            notice.Show();
                        }
                        thumbnailPanel.Children.Clear();
                        dataSet.Tables[columnName].Rows.Clear();
                        if (columnName == tableName)
                        {
                            fallbackIndex = -1;
                            currentIndex = -1;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                errorLog.ShowError(ex);
            }
        }

        private void SetPageLabel(PlaylistView view, int int_even)
        {
            // Negative deltas are ignored, leaving the count and label unchanged. For example, a
            // count of 4 with a delta of 2 becomes 6, and the label becomes the name, prefix, "6",
            // suffix.
            if (int_even >= 0)
            {
                string index = "";
                string str2 = EmbeddedStrings.ReadEmbeddedString(2758);
                int l = view.ItemCount + int_even;
                index = string.Concat(str2, l.ToString(), EmbeddedStrings.ReadEmbeddedString(2761));
                view.ItemCount = view.ItemCount + int_even;
                view.DisplayText = view.PlaylistName + index;
            }
        }

        /// <summary>
        /// Hides the loader, starts the animator on previewImage with fixed arguments, and sets
        /// contentLoaded to false.
        /// </summary>
        private void ResetImageAnimation()
        {
            pageLoader.Hide();
            animator.Animate(previewImage, this, 500, 90d, 0d);
            contentLoaded = false;
        }
        #endregion
    }
}
