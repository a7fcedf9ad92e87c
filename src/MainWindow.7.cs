/*
 * Fills the main window's track-list view and its side panels. LoadPages resets the thumbnail
 * panel, adds one bar per row up to maxPages, sizes the chart canvas, shows the page and then
 * starts ProcessRows on a worker thread. CopyPageRow moves one source row into a target row,
 * turning the duration text into seconds and flagging rows whose file path no longer exists.
 * UpdateMarker maps a position onto the marker's width, and the image click opens a modal details
 * dialog filled from the current track fields.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;
using System.Threading;
using System.Web;
using System.Windows.Threading;
using Transitionals.Controls;
using Transitionals;
using Transitionals.Transitions;
using System.Windows.Resources;
using System.Data.SQLite;

namespace App
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// The position becomes a fraction of Marker.TotalLength times the marker's width; for
        /// example, 250 of 1000 on a 400-pixel marker gives 100 pixels. Because the divisor is
        /// converted to double, a TotalLength of zero gives infinity or NaN rather than an
        /// exception.
        /// </summary>
        private void UpdateMarker(long position)
        {
            Point origin = Marker.TranslatePoint(new Point(0d, 0d), MarkerCanvas);
            if (!AppSettings.SimpleMode)
            {
                // Centres ViewportOffset horizontally on the mapped point and shifts it 48 pixels
                // left and up; in simple mode it is not moved.
                Canvas.SetLeft(ViewportOffset, origin.X + position / Convert.ToDouble(Marker.TotalLength) * Marker.ActualWidth - ViewportOffset.ActualWidth / 2d - 48d);
                Canvas.SetTop(ViewportOffset, origin.Y - ViewportOffset.ActualHeight / 2d - 48d);
            }
            TargetPosition.Width = position / Convert.ToDouble(Marker.TotalLength) * Marker.ActualWidth;
            // Uses ActualWidth, which WPF updates on the next layout pass, not the Width assigned
            // on the line above.
            Canvas.SetLeft(TargetPosition, origin.X + position / Convert.ToDouble(Marker.TotalLength) * Marker.ActualWidth - TargetPosition.ActualWidth);
            Canvas.SetTop(TargetPosition, origin.Y + 5d);
        }
        private void image1_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // With no current path there is nothing to describe, so no dialog opens.
            if (currentPath == "")
            {
                return;
            }
            try
            {
                LabelShape details = new LabelShape();
                details.ShowDetails = true;
                // Window coordinates plus the thumb's canvas coordinates give a screen position
                // for the dialog's start.
                details.StartLocation = new Point(this.Left + Canvas.GetLeft(ThumbBorder) + 10d, this.Top + Canvas.GetTop(ThumbBorder));
                details.StartSize = new Size(PreviewImage.ActualWidth, PreviewImage.ActualHeight);
                details.PreviewImage.Source = PreviewImage.Source;
                details.FileNameText.Text = currentFileName;
                details.AuthorLabel.Content = authorName;
                details.PathLabel.Text = currentPath;
                details.GenreLabel.Content = currentGenre;
                details.TitleText.Text = currentTitle;
                details.AlbumText.Text = currentAlbum;
                details.Title = activeTargetName;
                details.Owner = this;
                // ShowDialog blocks until the dialog closes; any failure while building it is only
                // logged.
                details.ShowDialog();
            }
            catch (Exception ex)
            {
                errorLog.LogError(ex);
            }
        }
        private void StartBackgroundLoad()
        {
            // Checks tableName, not the columnName field set by LoadPages; a missing or empty
            // table starts no thread.
            if (dataSet.Tables[tableName] == null)
            {
                return;
            }
            if (dataSet.Tables[tableName].Rows.Count == 0)
            {
                return;
            }
            try
            {
                Thread worker = new Thread(new ThreadStart(ProcessRows));
                worker.Start();
            }
            catch (Exception ex)
            {
                errorLog.LogError(ex);
            }
        }
        /// <summary>
        /// Keeps the trailing characters of the joined string, with a width chosen by count: 2
        /// below 100, 3 for 100–999, 4 for 1000–9999, 5 for 10000–99999. Counts of 100000 or more
        /// fall back to 2. For example, count 250 with number 7 returns the last 3 characters.
        /// </summary>
        private string FormatPageNumber(int count, int number)
        {
            string result = "";
            string padded = "";
            padded = string.Concat(EmbeddedStrings.ReadEmbeddedString(4237), number.ToString());
            result = padded.Substring(padded.Length - 2, 2);
            if (count >= 100 && count <= 999)
            {
                result = padded.Substring(padded.Length - 3, 3);
            }
            if (count >= 1000 && count <= 9999)
            {
                result = padded.Substring(padded.Length - 4, 4);
            }
            if (count >= 10000 && count <= 99999)
            {
                result = padded.Substring(padded.Length - 5, 5);
            }
            return result;
        }
        private string GetLastPathSegment(string value, string path)
        {
            string result = value;
            // A blank or spaces-only value is replaced by the text after the last backslash, so
            // "C:\Music\a.mp3" gives "a.mp3".
            if (value.Trim(' ') == "")
            {
                string[] parts = path.Split('\\');
                result = parts[parts.Length - 1];
            }
            return result;
        }
        private void CopyPageRow(DataRow source, DataRow target, int number, int count)
        {
            try
            {
                target[EmbeddedStrings.ReadEmbeddedString(2362)] = FormatPageNumber(count, number);
                target[EmbeddedStrings.ReadEmbeddedString(2381)] = source[EmbeddedStrings.ReadEmbeddedString(2381)].ToString();
                target[EmbeddedStrings.ReadEmbeddedString(2392)] = GetLastPathSegment(source[EmbeddedStrings.ReadEmbeddedString(2381)].ToString(), source[EmbeddedStrings.ReadEmbeddedString(2466)].ToString());
                target[EmbeddedStrings.ReadEmbeddedString(2405)] = source[EmbeddedStrings.ReadEmbeddedString(2405)].ToString();
                int seconds = 0;
                string durationText = source[EmbeddedStrings.ReadEmbeddedString(2457)].ToString();
                // The duration text is read as h:m:s, m:s or s. For example, "1:02:03" gives 3723,
                // "4:05" gives 245 and "30" gives 30; any other number of parts leaves 0.
                if (durationText.Trim() != "")
                {
                    string[] parts = durationText.Split(':');
                    if (parts.Length == 3)
                    {
                        // A non-numeric part throws here, and the catch below logs it, so the
                        // remaining target columns stay unwritten.
                        seconds = Convert.ToInt32(parts[0]) * 60 * 60 + Convert.ToInt32(parts[1]) * 60 + Convert.ToInt32(parts[2]);
                    }
                    if (parts.Length == 2)
                    {
                        seconds = Convert.ToInt32(parts[0]) * 60 + Convert.ToInt32(parts[1]);
                    }
                    if (parts.Length == 1)
                    {
                        seconds = Convert.ToInt32(parts[0]);
                    }
                }
                target[EmbeddedStrings.ReadEmbeddedString(2418)] = seconds;
                target[EmbeddedStrings.ReadEmbeddedString(2427)] = Convert.ToInt32(source[EmbeddedStrings.ReadEmbeddedString(2427)]);
                target[EmbeddedStrings.ReadEmbeddedString(2438)] = Convert.ToInt32(source[EmbeddedStrings.ReadEmbeddedString(2438)]);
                target[EmbeddedStrings.ReadEmbeddedString(2457)] = source[EmbeddedStrings.ReadEmbeddedString(2457)].ToString();
                target[EmbeddedStrings.ReadEmbeddedString(2466)] = source[EmbeddedStrings.ReadEmbeddedString(2466)].ToString();
                target[EmbeddedStrings.ReadEmbeddedString(1271)] = Convert.ToInt32(source[EmbeddedStrings.ReadEmbeddedString(1271)]);
                // True marks a row whose file is missing from disk.
                target[EmbeddedStrings.ReadEmbeddedString(2477)] = !File.Exists(source[EmbeddedStrings.ReadEmbeddedString(2466)].ToString());
            }
            catch (Exception ex)
            {
                errorLog.LogError(ex);
            }
        }
        private void LoadPages(string name)
        {
            try
            {
                // Sets the shared columnName field, which the lookups below also use as the table
                // name.
                columnName = string.Concat(EmbeddedStrings.ReadEmbeddedString(2128), name);
                thumbnailPanel.Children.Clear();
                int count = dataSet.Tables[columnName].Rows.Count;
                // Only up to maxPages bars are created, but the canvas height below still counts
                // every row.
                if (count > maxPages)
                {
                    count = maxPages;
                }
                for (int i = 0; i < count; i++)
                {
                    AddBar();
                }
                ChartCanvas.Height = dataSet.Tables[columnName].Rows.Count * itemHeight;
                // The canvas is never shorter than the scroller's visible area.
                if (ChartCanvas.Height < ChartScroller.ActualHeight)
                {
                    ChartCanvas.Height = ChartScroller.ActualHeight;
                }
                // Shows the page before the worker thread starts processing rows.
                ShowPage();
                StartBackgroundLoad();
                if (animateEnabled && !AppSettings.SimpleMode)
                {
                    int index = 0;
                    while (index < thumbnailPanel.Children.Count)
                    {
                        PageElement item = thumbnailPanel.Children[index] as PageElement;
                        // Each bar fades in over 200, and each one starts 100 later than the one
                        // before.
                        animator.AnimateOpacity(0d, 1d, item, 200d, index * 100);
                        index++;
                    }
                }
            }
            catch (Exception ex)
            {
                errorLog.LogError(ex);
            }
        }
        private void LoadPages(ArrayList items)
        {
            // Passes the current playlist id as text, with false, to LoadChart.
            int selected = pageItems.PlaylistId;
            LoadChart(items, selected.ToString(), false);
        }
    }
}
