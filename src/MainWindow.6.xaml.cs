/*
 * Loads a chosen track into the window's player state and keeps the database, the bound DataSet
 * rows and the visible list items in step with it. ShowTrack writes database updates, resets the
 * cached track fields, fills them from the file's tags, passes them on through ScheduleTagUpdate,
 * and then refreshes the matching list item and may show a notification. BuildDisplayName builds
 * the status caption. The remaining handlers mark the current row, hide the thumbnail, and route
 * command strings and key presses to existing event handlers.
 */
namespace App {
    public partial class MainWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector {
        private void ShowTrack(string filePath) {
            SqliteHelper.Update(EmbeddedStrings.ReadEmbeddedString(2680), EmbeddedStrings.ReadEmbeddedString(4036), string.Concat(EmbeddedStrings.ReadEmbeddedString(3448), SqliteHelper.EscapeQuotes(filePath), EmbeddedStrings.ReadEmbeddedString(1238)));
            // The same currentIndex picks a row here and, after subtracting baseIndex, a child of
            // thumbnailPanel further down, so both must refer to the same track.
            System.Data.DataRow row = dataSet.Tables[tableName].Rows[currentIndex];
            row[EmbeddedStrings.ReadEmbeddedString(2438)] = (object)(System.Convert.ToInt32(row[EmbeddedStrings.ReadEmbeddedString(2438)]) + 1);
            string songId = row[EmbeddedStrings.ReadEmbeddedString(1271)].ToString();
            SqliteHelper.Update(EmbeddedStrings.ReadEmbeddedString(1197), string.Concat(EmbeddedStrings.ReadEmbeddedString(4079), SqliteHelper.EscapeQuotes(songId), EmbeddedStrings.ReadEmbeddedString(1238)), EmbeddedStrings.ReadEmbeddedString(1241));
            Holder0812.Invoke(PreviewImage, Holder085.Invoke());
            // The cached fields are cleared first so that values from the previous track do not
            // survive when this file has no tags. By the code, currentFileName holds the tag
            // title, currentTitle the artist, currentAlbum the album, authorName the formatted
            // duration and currentGenre a value queried by path.
            currentPath = filePath;
            activeTargetName = filePath;
            currentFileName = "";
            currentTitle = "";
            currentAlbum = "";
            authorName = "";
            currentGenre = "";
            PreviewImage.Source = DefaultCoverImage;
            // Tags are first read from the file path; if the second read through streamHandle
            // succeeds, it fills the same tagInfo object and every field is set again from it.
            Un4seen.Bass.AddOn.Tags.TAG_INFO tagInfo = Un4seen.Bass.AddOn.Tags.BassTags.BASS_TAG_GetFromFile(filePath);
            statusText.Text = tagInfo.title;
            currentFileName = errorLog.EncodeForTransport(tagInfo.title);
            currentTitle = errorLog.EncodeForTransport(tagInfo.artist);
            currentAlbum = errorLog.EncodeForTransport(tagInfo.album);
            authorName = Un4seen.Bass.Utils.FixTimespan(tagInfo.duration, EmbeddedStrings.ReadEmbeddedString(4102));
            currentGenre = SqliteHelper.QueryScalar(EmbeddedStrings.ReadEmbeddedString(2680), string.Concat(EmbeddedStrings.ReadEmbeddedString(3448), SqliteHelper.EscapeQuotes(filePath), EmbeddedStrings.ReadEmbeddedString(1238)), EmbeddedStrings.ReadEmbeddedString(4111));
            if (Un4seen.Bass.AddOn.Tags.BassTags.BASS_TAG_GetFromFile(streamHandle, tagInfo)) {
                string title = errorLog.EncodeForTransport(tagInfo.title);
                string artist = errorLog.EncodeForTransport(tagInfo.artist);
                statusText.Text = BuildDisplayName(title, artist, filePath);
                // Only the first embedded picture is used; with none, the default cover stays.
                if (tagInfo.PictureCount > 0) {
                    PreviewImage.Source = errorLog.LoadBitmap(tagInfo.PictureGet(0).Data);
                } else {
                    PreviewImage.Source = DefaultCoverImage;
                }
                currentFileName = errorLog.EncodeForTransport(tagInfo.title);
                currentTitle = errorLog.EncodeForTransport(tagInfo.artist);
                currentAlbum = errorLog.EncodeForTransport(tagInfo.album);
                authorName = Un4seen.Bass.Utils.FixTimespan(tagInfo.duration, EmbeddedStrings.ReadEmbeddedString(4102));
                currentGenre = SqliteHelper.QueryScalar(EmbeddedStrings.ReadEmbeddedString(2680), string.Concat(EmbeddedStrings.ReadEmbeddedString(3448), SqliteHelper.EscapeQuotes(filePath), EmbeddedStrings.ReadEmbeddedString(1238)), EmbeddedStrings.ReadEmbeddedString(4111));
            }
            // Runs before the isAnimating check, so the command bindings receive the new track
            // even while an animation is running.
            ScheduleTagUpdate();
            if (isAnimating) {
                return;
            }
            // If either the title or the artist is empty, the values are written to the database
            // and then read back to refresh the list.
            if (currentFileName == "" || currentTitle == "") {
                System.Collections.Generic.Dictionary<string, object> values = new System.Collections.Generic.Dictionary<string, object>();
                values.Add(EmbeddedStrings.ReadEmbeddedString(2381), currentFileName);
                values.Add(EmbeddedStrings.ReadEmbeddedString(2405), currentTitle);
                values.Add(EmbeddedStrings.ReadEmbeddedString(2457), authorName);
                SqliteHelper.Update(EmbeddedStrings.ReadEmbeddedString(2680), values, string.Concat(EmbeddedStrings.ReadEmbeddedString(3448), SqliteHelper.EscapeQuotes(filePath), EmbeddedStrings.ReadEmbeddedString(1238)));
                // The list item is only refreshed when the list on show is the one being played.
                if (columnName == tableName) {
                    try {
                        // Any failure in this block, such as an index outside the panel's
                        // children, a child that is not a PageElement, or a query with no rows,
                        // ends up in the empty catch, and ShowTrack carries on.
                        PageElement item = thumbnailPanel.Children[currentIndex - baseIndex] as PageElement;
                        string query = string.Concat(EmbeddedStrings.ReadEmbeddedString(3475), SqliteHelper.EscapeQuotes(filePath), EmbeddedStrings.ReadEmbeddedString(1238));
                        System.Data.DataTable table = SqliteHelper.QueryDataSet(query).Tables[0];
                        System.Data.DataRow resultRow = table.Rows[0];
                        // FormatPageNumber gets the row count and the 1-based position, so the
                        // third track of 40 passes (40, 3).
                        item.TitleText.Text = string.Concat(FormatPageNumber(dataSet.Tables[columnName].Rows.Count, currentIndex + 1), EmbeddedStrings.ReadEmbeddedString(3560), GetLastPathSegment(resultRow[EmbeddedStrings.ReadEmbeddedString(2381)].ToString(), resultRow[EmbeddedStrings.ReadEmbeddedString(2466)].ToString()));
                        item.HeaderLabel.Text = resultRow[EmbeddedStrings.ReadEmbeddedString(2405)].ToString();
                        System.Data.DataRow listRow = dataSet.Tables[columnName].Rows[currentIndex];
                        listRow[EmbeddedStrings.ReadEmbeddedString(2392)] = GetLastPathSegment(resultRow[EmbeddedStrings.ReadEmbeddedString(2381)].ToString(), resultRow[EmbeddedStrings.ReadEmbeddedString(2466)].ToString());
                        listRow[EmbeddedStrings.ReadEmbeddedString(2381)] = resultRow[EmbeddedStrings.ReadEmbeddedString(2381)].ToString();
                        listRow[EmbeddedStrings.ReadEmbeddedString(2405)] = resultRow[EmbeddedStrings.ReadEmbeddedString(2405)].ToString();
                    } catch {
                    }
                }
            }
            if (columnName == tableName) {
                try {
                    PageElement item = thumbnailPanel.Children[currentIndex - baseIndex] as PageElement;
                    System.Windows.Controls.TextBlock countText = item.InfoText;
                    NotificationWindow notification;
                    System.Windows.Point location;
                    int playCount = System.Convert.ToInt32(row[EmbeddedStrings.ReadEmbeddedString(2438)]);
                    countText.Text = playCount.ToString();
                    if (!AppSettings.DisableNotifications) {
                        if (this.IsVisible && !isAnimating) {
                            notification = new NotificationWindow();
                            // The notification always shows a count of one, whatever playCount
                            // holds.
                            notification.CountText = new decimal(1);
                            // TranslatePoint returns InfoText's position inside the window; adding
                            // the window's Left and Top places the popup beside the counter, moved
                            // 10 units to the left.
                            location = item.InfoText.TranslatePoint(new System.Windows.Point(0d, 0d), this);
                            notification.Left = location.X + this.Left - 10d;
                            notification.Top = location.Y + this.Top;
                            notification.AnchorElement = item.InfoText;
                            notification.Show();
                        }
                    }
                } catch {
                }
            }
        }
        /// <summary>
        /// Example: title "A" with artist "B" gives A, separator, B; a blank artist gives just "A";
        /// a blank title for "C:\x\song.mp3" gives "song.mp3", separator, artist. The title test
        /// comes last, so it wins when both are blank.
        /// </summary>
        private string BuildDisplayName(string title, string artist, string filePath) {
            string path = filePath;
            string[] parts = path.Split(new char[] { '\\' });
            string result = string.Concat(title, EmbeddedStrings.ReadEmbeddedString(3312), artist);
            // Trim removes only spaces, so a tab-only artist does not count as blank.
            if (artist.Trim(new char[] { ' ' }) == "") {
                result = title;
            }
            if (title.Trim(new char[] { ' ' }) == "") {
                result = string.Concat(parts[parts.Length - 1], EmbeddedStrings.ReadEmbeddedString(3312), artist);
            }
            return result;
        }
        /// <summary>
        /// Sets the flag column on the current row and highlights its list item; if the item is not
        /// on screen, the exception is caught and only the data row changes.
        /// </summary>
        private void MarkRowPlaying() {
            System.Data.DataRow row = dataSet.Tables[tableName].Rows[currentIndex];
            row[EmbeddedStrings.ReadEmbeddedString(2477)] = (object)true;
            try {
                PageElement item = thumbnailPanel.Children[currentIndex - baseIndex] as PageElement;
                item.Backdrop.Background = brushTimeline;
            } catch {
            }
        }
        /// <summary>
        /// Stops here when the SuppressTrackInfo setting is on. Otherwise it copies the track path,
        /// title and artist, sets IsUpdated, and runs ShutdownPlayer on the dispatcher; any
        /// exception is logged instead of thrown.
        /// </summary>
        private void ScheduleTagUpdate() {
            if (AppSettings.SuppressTrackInfo) {
                return;
            }
            try {
                commandBindings.TrackPath = activeTargetName;
                commandBindings.TrackTitle = currentFileName;
                commandBindings.TrackArtist = currentTitle;
                commandBindings.State.IsUpdated = true;
                System.Action callback = new System.Action(ShutdownPlayer);
                // Dispatcher.Invoke is synchronous, so this call returns only after ShutdownPlayer
                // has finished.
                this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, callback);
            } catch (System.Exception ex) {
                errorLog.LogError(ex);
            }
        }
        private void ResetAndHide() {
            commandBindings.CloseWithAnimation();
            cacheEnabled = false;
            // Hidden, unlike Collapsed, keeps the thumbnail's layout space.
            Thumbnail.Visibility = System.Windows.Visibility.Hidden;
        }
        /// <summary>
        /// The three comparisons are separate ifs, and each calls an existing mouse handler with
        /// null arguments.
        /// </summary>
        private void HandleCommand(string command) {
            if (command == EmbeddedStrings.ReadEmbeddedString(3200)) {
                imgplay_MouseLeftButtonDown(null, null);
                // IsPlaying is read after the toggle, so the logo shows the new state.
                if (!IsPlaying) {
                    commandBindings.logoImage.Source = errorLog.LoadImage(EmbeddedStrings.ReadEmbeddedString(3868));
                } else {
                    commandBindings.logoImage.Source = errorLog.LoadImage(EmbeddedStrings.ReadEmbeddedString(3784));
                }
            }
            if (command == EmbeddedStrings.ReadEmbeddedString(4150)) {
                Image_MouseLeftButtonDown_3(null, null);
            }
            if (command == EmbeddedStrings.ReadEmbeddedString(4159)) {
                Image_MouseLeftButtonDown_4(null, null);
            }
        }
        /// <summary>
        /// Passes the key to the preview handler, then marks it handled so it is not routed any
        /// further.
        /// </summary>
        private void HandleKeyDown(System.Windows.Input.KeyEventArgs e) {
            namemain_PreviewKeyDown(null, e);
            e.Handled = true;
        }
    }
}
