/*
 * Handles menu commands for the entry shown in the thumbnail panel and the move requests those
 * commands start. HandleCommand2 compares the command with four embedded strings and acts on the
 * child at fallbackIndex - baseIndex. One branch opens a selector dialog whose MoveRequested event
 * calls SearchRows, which writes to SQLite and then redraws the page. Another edits an entry in a
 * modal dialog and then reloads its row into both the panel and the cached dataSet. A third
 * redraws the entry and then sends its file to the recycle bin.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Windows.Threading;
using TagLib;
using System.Windows.Media.Effects;
using System.Data;
using System.Data.SQLite;
using Microsoft.VisualBasic.FileIO;
using System.Collections;
#pragma warning disable 1591
namespace App
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// 鼠标点击播放列表列表后相应(播放列表菜单弹出）
        /// </summary>
        private void HandleCommand2(string command)
        {

            try
            {
                // The flag is cleared before any branch runs, so it is reset even when no command
                // matches.
                isPositioned = false;
                if (string.Equals(command, EmbeddedStrings.ReadEmbeddedString(3423)))
                {
                    // fallbackIndex is the entry's index in the whole list and baseIndex is the
                    // index of the first child shown, so fallbackIndex 12 with baseIndex 10
                    // selects child 2.
                    PageElement feed = thumbnailPanel.Children[fallbackIndex - baseIndex] as PageElement;
                    ItemSelectorPanel selector = new ItemSelectorPanel();
                    selector.CurrentPath = Convert.ToString(feed);
                    selector.ItemKey = columnName;
                    selector.SelectedTarget = feed;
                    // The handler is attached before ShowDialog, so a move chosen in the dialog
                    // reaches SearchRows while the dialog is still open.
                    selector.MoveRequested += new ItemSelectorPanel.MoveRequestedHandler(SearchRows);
                    DialogHost dialog = new DialogHost();
                    dialog.Content = selector;
                    Point startPoint = feed.TranslatePoint(new Point(0, 0), this);
                    // TranslatePoint gives the entry's offset inside the window, and adding Left
                    // and Top turns it into screen coordinates. The dialog is placed 8 pixels in
                    // from the entry's right edge.
                    dialog.Location = new Point(this.Left + startPoint.X + feed.ActualWidth - 8, this.Top + startPoint.Y);
                    dialog.Size = new Size(20, 20);
                    dialog.Owner = this;
                    dialog.ShowDialog();
                }
                if (string.Equals(command, EmbeddedStrings.ReadEmbeddedString(3432)))
                {
                    PageElement feed = thumbnailPanel.Children[fallbackIndex - baseIndex] as PageElement;
                    RefreshRow(feed);
                }
                if (string.Equals(command, EmbeddedStrings.ReadEmbeddedString(3439)))
                {
                    LabelShape box = new LabelShape();
                    PageElement feed = thumbnailPanel.Children[fallbackIndex - baseIndex] as PageElement;
                    Point startPoint = feed.TranslatePoint(new Point(0, 0), this);

                    // Marks the dialog when the entry's string form equals activeTargetName.
                    box.IsCurrentTarget = string.Equals(Convert.ToString(feed), activeTargetName);
                    box.Location = new Point(this.Left + startPoint.X + feed.ActualWidth - 8, this.Top + startPoint.Y);
                    box.Size = new Size(20, 20);
                    box.PathLabel.Text = Convert.ToString(feed);
                    // The entry's string is passed through EscapeQuotes before it is put into the
                    // SQL text.
                    box.TitleLabel.Text = SqliteHelper.QueryScalar(EmbeddedStrings.ReadEmbeddedString(2680), string.Concat(EmbeddedStrings.ReadEmbeddedString(3448), SqliteHelper.EscapeQuotes(Convert.ToString(feed)), EmbeddedStrings.ReadEmbeddedString(1238)), EmbeddedStrings.ReadEmbeddedString(2438));
                    box.Title = Convert.ToString(feed);
                    box.Owner = this;
                    box.ShowDialog();
                    // ShowDialog blocks, so this query runs only after the dialog closes and sees
                    // whatever it saved.
                    string sql = string.Concat(EmbeddedStrings.ReadEmbeddedString(3475), SqliteHelper.EscapeQuotes(Convert.ToString(feed)), EmbeddedStrings.ReadEmbeddedString(1238));
                    DataTable table = SqliteHelper.QueryDataSet(sql).Tables[0];
                    // Rows[0] needs at least one matching row. With none, the exception goes to
                    // the outer catch and is reported.
                    DataRow row = table.Rows[0];
                    // The page number is formatted from the cached table's row count and the
                    // one-based position, for example 5 of 40 rows at fallbackIndex 4. The result
                    // is joined to the last path segment by an embedded separator.
                    feed.TitleText.Text = string.Concat(FormatPageNumber(dataSet.Tables[columnName].Rows.Count, fallbackIndex + 1), EmbeddedStrings.ReadEmbeddedString(3560), GetLastPathSegment(row[EmbeddedStrings.ReadEmbeddedString(2381)].ToString(), row[EmbeddedStrings.ReadEmbeddedString(2466)].ToString()));
                    feed.HeaderLabel.Text = row[EmbeddedStrings.ReadEmbeddedString(2405)].ToString();
                    // The cached row at the same index gets the values just shown, so later
                    // redraws from dataSet stay in step with the database.
                    DataRow cached = dataSet.Tables[columnName].Rows[fallbackIndex];
                    cached[EmbeddedStrings.ReadEmbeddedString(2392)] = GetLastPathSegment(row[EmbeddedStrings.ReadEmbeddedString(2381)].ToString(), row[EmbeddedStrings.ReadEmbeddedString(2466)].ToString());
                    cached[EmbeddedStrings.ReadEmbeddedString(2381)] = row[EmbeddedStrings.ReadEmbeddedString(2381)].ToString();
                    cached[EmbeddedStrings.ReadEmbeddedString(2405)] = row[EmbeddedStrings.ReadEmbeddedString(2405)].ToString();
                }
                if (string.Equals(command, EmbeddedStrings.ReadEmbeddedString(3565)))
                {
                    if (errorLog.Confirm(BitmapFactory.GetMessage(EmbeddedStrings.ReadEmbeddedString(3580))))
                    {
                        PageElement feed = thumbnailPanel.Children[fallbackIndex - baseIndex] as PageElement;
                        // The path is read before RefreshRow, so the delete uses the entry that
                        // was confirmed.
                        string pid = Convert.ToString(feed);

                        RefreshRow(feed);
                        try
                        {
                            // Failures of the delete are dropped here and never reach ReportError.
                            FileSystem.DeleteFile(pid, UIOption.OnlyErrorDialogs, RecycleOption.SendToRecycleBin);
                        }
                        catch { }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any other failure in a branch is reported, and the rest of that branch is
                // skipped.
                errorLog.ReportError(ex);
            }
        }
        /// <summary>
        /// 将选中的曲目移动到指定播放列表并更新数据库
        /// </summary>
        private void SearchRows(PageElement element, string selectedName, System.Collections.ArrayList items)
        {
            try
            {
                PlaylistView tfeed = null;
                for (int i = 0; i < EntryPanel.Children.Count; i++)
                {
                    PlaylistView feed = EntryPanel.Children[i] as PlaylistView;
                    int key = feed.PlaylistId;
                    // Targets are matched by the decimal string of their playlist id. If none
                    // matches, tfeed stays null and is passed on as null.
                    if (string.Equals(key.ToString(), selectedName))
                    {
                        tfeed = feed;
                        break;
                    }
                }
                // items[0] must exist. An empty list throws, and the outer catch reports it before
                // anything is written.
                string palid = SqliteHelper.QueryScalar(EmbeddedStrings.ReadEmbeddedString(2680), string.Concat(EmbeddedStrings.ReadEmbeddedString(3448), SqliteHelper.EscapeQuotes(items[0].ToString()), EmbeddedStrings.ReadEmbeddedString(3599)), EmbeddedStrings.ReadEmbeddedString(1271));
                // The database update runs before the files are added to the target, so the row
                // already holds the element's body text.
                SqliteHelper.Update(EmbeddedStrings.ReadEmbeddedString(2680), string.Concat(EmbeddedStrings.ReadEmbeddedString(3654), SqliteHelper.EscapeQuotes(element.BodyText.Text)), string.Concat(EmbeddedStrings.ReadEmbeddedString(3667), palid));
                AddFilesSub(items, tfeed, true);
                // The page is redrawn with true, while RefreshRow passes false.
                DisplayPage(element, true);
            }
            catch (Exception ex)
            {
                errorLog.ReportError(ex);
            }




        }
        /// <summary>
        /// 刷新指定项的显示
        /// </summary>
        private void RefreshRow(PageElement element)
        {
            DisplayPage(element, false);
        }
    }

















}
#pragma warning restore 1591
