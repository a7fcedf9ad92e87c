/*
 * Handles a click on a tile in the playlist strip in one of three ways. A tile with PlaylistId 0
 * asks for a name and inserts a playlist row through SqliteHelper. It then rebuilds the strip,
 * moves the new tile into place and runs this handler again on it. A CD tile picks a drive through
 * BassCd, builds one bar and one DataRow per track, and sizes the chart canvas to fit. Any other
 * tile slides the progress marker under itself, loads its pages, scrolls the chart to the current
 * item and refreshes an open ItemPicker. The branches share pageItems (the selected tile),
 * columnName, tableName, currentIndex, fallbackIndex and scrollOffset.
 */
using App;
using System;
using System.Data;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Un4seen.Bass.AddOn.Cd;

namespace App {
    public partial class MainWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector {
        /// <summary>
        /// Also called directly with a null event argument after a playlist is created; e is never
        /// read, so null does no harm.
        /// </summary>
        void tb_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            try {
                PlaylistView tile = sender as PlaylistView;
                if (tile.PlaylistId == 0) {
                    // The count of existing playlists is shown in the dialog and, plus one, stored
                    // as the new row's second value; with 4 playlists the new row gets 5.
                    int playlistCount = Convert.ToInt32(SqliteHelper.QueryScalar(EmbeddedStrings.ReadEmbeddedString(1279), EmbeddedStrings.ReadEmbeddedString(2764), EmbeddedStrings.ReadEmbeddedString(2771)));
                    DialogHost dialog = new DialogHost();
                    PlaylistInputControl input = new PlaylistInputControl();
                    input.Count = playlistCount;
                    input.IsNewPlaylist = true;
                    dialog.Content = input;
                    dialog.Owner = this;
                    // The dialog result is ignored: a playlist is created only when PlaylistName
                    // is non-empty after the dialog closes.
                    bool ? dialogResult = dialog.ShowDialog();
                    if (input.PlaylistName != "") {
                        string name = input.PlaylistName;
                        Dictionary<string, object> values = new Dictionary<string, object>();
                        values.Add(EmbeddedStrings.ReadEmbeddedString(2588), name);
                        values.Add(EmbeddedStrings.ReadEmbeddedString(2796), playlistCount + 1);
                        SqliteHelper.Insert(EmbeddedStrings.ReadEmbeddedString(1279), values);
                        // The new id comes from a second query on the name, with quotes escaped by
                        // EscapeQuotes so a name containing a quote still forms a valid query
                        // string.
                        string newId = SqliteHelper.QueryScalar(EmbeddedStrings.ReadEmbeddedString(1279), string.Concat(EmbeddedStrings.ReadEmbeddedString(2811), SqliteHelper.EscapeQuotes(name), EmbeddedStrings.ReadEmbeddedString(1238)), EmbeddedStrings.ReadEmbeddedString(1365));
                        AppendLine(name, newId);
                        LoadEntries();
                        // The new tile is appended last and then moved ahead of the final two
                        // children. With children A,B,X,Y,N, removing N leaves four and inserting
                        // at index 2 gives A,B,N,X,Y.
                        if (this.EntryPanel.Children.Count > 2) {
                            System.Windows.FrameworkElement last = this.EntryPanel.Children[this.EntryPanel.Children.Count - 1] as System.Windows.FrameworkElement;
                            this.EntryPanel.Children.Remove(last);
                            this.EntryPanel.Children.Insert(this.EntryPanel.Children.Count - 2, last);
                            // Tags are renumbered to match positions, because the marker position
                            // for ordinary tiles is computed from (int)tile.Tag.
                            for (int i = 0; i < this.EntryPanel.Children.Count; i++) {
                                PlaylistView item = this.EntryPanel.Children[i] as PlaylistView;
                                item.Tag = i;
                            }

                            // Called with a name built from embedded string 2128 followed by the
                            // new id.
                            AddRecordRows(string.Concat(EmbeddedStrings.ReadEmbeddedString(2128), newId));
                            // Count minus 3 is where the moved tile now sits (index 2 of 5), so
                            // this re-entry selects the new playlist.
                            this.tb_MouseLeftButtonDown(this.EntryPanel.Children[this.EntryPanel.Children.Count - 3], null);
                        }
                    }
                } else {
                    if (tile.IsCdDrive) {
                        int driveCount = BassCd.BASS_CD_GetDriveCount();
                        // With exactly one drive the handle stays 0. With several, the
                        // DriveListView choice replaces it, and -1 (nothing chosen) ends the
                        // handler.
                        this.ownerHandle = 0;
                        if (driveCount == 0) {
                            errorLog.ShowMessage(BitmapFactory.GetText(EmbeddedStrings.ReadEmbeddedString(2844)));
                            return;
                        }

                        if (driveCount > 1) {
                            DriveListView driveList = new DriveListView();
                            DialogHost driveDialog = new DialogHost();
                            driveDialog.Content = driveList;
                            driveDialog.Owner = this;
                            bool ? driveResult = driveDialog.ShowDialog();
                            this.ownerHandle = driveList.SelectedDrive;
                            if (this.ownerHandle == -1) {
                                return;
                            }
                        }

                        int trackCount = BassCd.BASS_CD_GetTracks(this.ownerHandle);
                        // A result of zero, or BASS's -1 on error, falls through to the message in
                        // the else branch.
                        if (trackCount > 0) {
                            this.fallbackIndex = -1;
                            if (this.pageItems != null) {
                                this.pageItems.Background = this.brushBackground;
                            }

                            // The previous tile's background is restored before this check, so
                            // clicking the selected CD tile again returns without rebuilding the
                            // track list.
                            if (tile == this.pageItems) {
                                return;
                            }

                            if (this.pageItems != null) {
                                this.pageItems.ResetHighlight();
                            }

                            tile.mainTextBlock.Background = this.brushAccentDark;
                            this.pageItems = tile;
                            this.canvasProgress.Visibility = System.Windows.Visibility.Hidden;
                            this.isLocalSource = true;
                            this.thumbnailPanel.Children.Clear();
                            // The bars must exist before the rows are built, because each row
                            // reads its duration from the matching bar's DetailText.
                            for (int barIndex = 0; barIndex < trackCount; barIndex++) {
                                this.AddBar(barIndex, true);
                            }

                            // Both names point at the same table. lastIndex becomes trackCount-1,
                            // and currentIndex stays -1 until the rows exist, when it becomes 0.
                            this.columnName = EmbeddedStrings.ReadEmbeddedString(2605);
                            this.tableName = this.columnName;
                            this.lastIndex = trackCount - 1;
                            this.baseIndex = 0;
                            this.currentIndex = -1;
                            ResetViewer();
                            // The table is created on first use, and its rows are cleared on each
                            // click so that a repeated click does not add the tracks twice.
                            if (this.dataSet.Tables[EmbeddedStrings.ReadEmbeddedString(2605)] == null) {
                                AddRecordRows(EmbeddedStrings.ReadEmbeddedString(2605));
                            }

                            this.dataSet.Tables[EmbeddedStrings.ReadEmbeddedString(2605)].Rows.Clear();
                            int number = 0;
                            for (int trackIndex = 0; trackIndex < trackCount; trackIndex++) {
                                number++;
                                System.Data.DataRow row = this.dataSet.Tables[EmbeddedStrings.ReadEmbeddedString(2605)].NewRow();
                                // number runs from 1 to trackCount and is formatted together with
                                // trackCount.
                                row[EmbeddedStrings.ReadEmbeddedString(2362)] = this.FormatPageNumber(trackCount, number);
                                row[EmbeddedStrings.ReadEmbeddedString(2381)] = string.Concat(EmbeddedStrings.ReadEmbeddedString(2863), row[EmbeddedStrings.ReadEmbeddedString(2362)].ToString());
                                row[EmbeddedStrings.ReadEmbeddedString(2392)] = row[EmbeddedStrings.ReadEmbeddedString(2381)].ToString();
                                row[EmbeddedStrings.ReadEmbeddedString(2405)] = "";
                                string duration = "";
                                PageElement page = this.thumbnailPanel.Children[trackIndex] as PageElement;
                                duration = page.DetailText.Text;
                                int seconds = 0;
                                if (duration != "") {
                                    // "1:02:03" gives 3723 seconds, "4:05" gives 245 and "37"
                                    // gives 37. An empty string, or text with more than three
                                    // parts, leaves 0.
                                    string[] parts = duration.Split(new char[] { ':' });
                                    if (parts.Length == 3) {
                                        seconds = Convert.ToInt32(parts[0]) * 60 * 60 + Convert.ToInt32(parts[1]) * 60 + Convert.ToInt32(parts[2]);
                                    }

                                    if (parts.Length == 2) {
                                        seconds = Convert.ToInt32(parts[0]) * 60 + Convert.ToInt32(parts[1]);
                                    }

                                    if (parts.Length == 1) {
                                        seconds = Convert.ToInt32(parts[0]);
                                    }
                                }

                                row[EmbeddedStrings.ReadEmbeddedString(2418)] = seconds;
                                row[EmbeddedStrings.ReadEmbeddedString(2427)] = 0;
                                row[EmbeddedStrings.ReadEmbeddedString(2438)] = 0;
                                row[EmbeddedStrings.ReadEmbeddedString(2457)] = duration;
                                row[EmbeddedStrings.ReadEmbeddedString(2466)] = row[EmbeddedStrings.ReadEmbeddedString(2362)].ToString();
                                row[EmbeddedStrings.ReadEmbeddedString(1271)] = -1;
                                row[EmbeddedStrings.ReadEmbeddedString(2477)] = false;
                                this.dataSet.Tables[EmbeddedStrings.ReadEmbeddedString(2605)].Rows.Add(row);
                            }

                            this.pageItems.UpdateHighlight();
                            this.currentIndex = 0;
                            // The width is rows times itemHeight but never less than the scroller.
                            // With 12 rows of 50 the width is 600, which becomes 800 if the
                            // scroller is 800 wide.
                            this.ChartCanvas.Width = this.dataSet.Tables[this.columnName].Rows.Count * this.itemHeight;
                            if (this.ChartCanvas.Width < this.ChartScroller.Width) {
                                this.ChartCanvas.Width = this.ChartScroller.Width;
                            }

                            Canvas.SetLeft(this.thumbnailPanel, 0.0);
                            this.RefreshTrackView();
                            if (!AppSettings.DisableAnimations) {
                                // Each bar fades in over 200 ms, with its start delayed by 100 ms
                                // per index, so bar 3 starts at 300 ms.
                                for (int index = 0; index < this.thumbnailPanel.Children.Count; index++) {
                                    PageElement element = this.thumbnailPanel.Children[index] as PageElement;
                                    this.animator.AnimateOpacity(0.0, 1.0, element, 200.0, index * 100);
                                }
                            }
                        } else {
                            errorLog.ShowMessage(BitmapFactory.GetText(EmbeddedStrings.ReadEmbeddedString(2876)));
                        }
                    } else {
                        this.canvasProgress.Visibility = System.Windows.Visibility.Visible;
                        System.Windows.Point origin = this.EntryPanel.TranslatePoint(new System.Windows.Point(0.0, 0.0), this);
                        Animator anim = this.animator;
                        double fromTop = Canvas.GetTop(this.canvasProgress);
                        // The marker moves to the bottom of EntryPanel less 27, and left to the
                        // tile's slot. With width 100, margin 10 and Tag 2 that is origin.X + 223.
                        double toTop = origin.Y + this.EntryPanel.ActualHeight - 25.0 - 2.0;
                        double fromLeft = Canvas.GetLeft(this.canvasProgress);
                        double left = origin.X;
                        double tileWidth = tile.Width;
                        Thickness margin = tile.Margin;
                        anim.AnimateMove(fromTop, toTop, fromLeft, left + (tileWidth + margin.Left) * (int)tile.Tag + 3.0, this.canvasProgress, 300);
                        this.fallbackIndex = -1;
                        this.isLocalSource = false;
                        // The previous tile keeps its highlight only when it is the same object as
                        // currentSegment.
                        if (this.pageItems != null && this.currentSegment != this.pageItems) {
                            this.pageItems.mainTextBlock.Background = this.brushBackground;
                        }

                        tile.mainTextBlock.Background = this.brushAccentDark;
                        // When animateEnabled is set, clicking the selected tile again only
                        // replays the highlight and the marker move, then returns.
                        if (tile == this.pageItems && this.animateEnabled) {
                            return;
                        }

                        this.pageItems = tile;
                        this.ChartScroller.ScrollToHome();
                        // Once contentLoaded is set, lf_PreviewMouseLeftButtonDown runs with null
                        // arguments before the new pages load.
                        if (this.contentLoaded) {
                            this.lf_PreviewMouseLeftButtonDown(null, null);
                        }

                        int id = tile.PlaylistId;
                        this.LoadPages(id.ToString());
                        // The target is the right edge of the current item. If LoadPages leaves
                        // tableName different from columnName, fallbackIndex is used instead; it
                        // was set to -1 above, so unless changed it gives 0.
                        double targetOffset = (this.currentIndex + 1) * this.itemHeight;
                        if (this.tableName != this.columnName) {
                            targetOffset = (this.fallbackIndex + 1) * this.itemHeight;
                        }

                        // The chart scrolls only when the target lies right of the visible window
                        // or before its first item, and then centres it. A target of 1200 in an
                        // 800-wide view at offset 0 scrolls to 800; negative results clamp to 0.
                        if (targetOffset > this.ChartScroller.Width + this.scrollOffset || targetOffset < this.scrollOffset + this.itemHeight) {
                            double offset = targetOffset - this.ChartScroller.Width / 2.0;
                            if (offset < 0.0) {
                                offset = 0.0;
                            }

                            this.scrollOffset = offset;
                            this.ChartScroller.ScrollToHorizontalOffset(offset);
                        }

                        // Only the first DialogHost found that holds an ItemPicker gets the new
                        // table and a refresh.
                        for (int windowIndex = 0; windowIndex < System.Windows.Application.Current.Windows.Count; windowIndex++) {
                            if (System.Windows.Application.Current.Windows[windowIndex].GetType() == typeof(DialogHost)) {
                                DialogHost dialogWindow = System.Windows.Application.Current.Windows[windowIndex] as DialogHost;
                                if (dialogWindow.Content.GetType() == typeof(ItemPicker)) {
                                    ItemPicker picker = dialogWindow.Content as ItemPicker;
                                    picker.Table = this.dataSet.Tables[this.columnName];
                                    picker.RefreshItems();
                                    break;
                                }
                            }
                        }
                    }
                }
            } catch (System.Exception ex) {
                // Any exception is logged and the handler returns, leaving whatever state was
                // already changed.
                errorLog.LogException(ex);
            }
        }
    }
}
