/*
 * HandleAction reacts to a command raised by a PageElement row, comparing the command against
 * strings read from EmbeddedStrings by number and running the first branch that matches. One
 * branch makes the row the current one and repaints it. Two branches build an account query from
 * AppSettings and, only when logged in, start an external process whose arguments carry that query
 * and encoded row values. Another branch restores the previous fallback row, and the last opens a
 * PlaytypeMenuControl popup near the mouse. The branches share currentIndex, fallbackIndex,
 * tableName, columnName, baseIndex and tip, and any exception goes to errorLog.WriteError.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace App
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        private void HandleAction(string command, string argument, PageElement element)
        {
            try
            {
                // A null command returns at once; a non-null command that matches no branch also
                // does nothing.
                if (command == null)
                {
                    return;
                }
                if (command == EmbeddedStrings.ReadEmbeddedString(3200))
                {
                    // If the row that was current was also the fallback row, fallbackIndex is
                    // cleared to -1 so that row is no longer treated as the fallback.
                    if (currentIndex == fallbackIndex)
                    {
                        fallbackIndex = -1;
                    }
                    currentIndex = element.TabIndex;
                    // The later fallback branch compares tableName with columnName to decide
                    // whether the selection belongs to the list now shown.
                    tableName = columnName;
                    // A TabIndex of -1 means no row, so repainting is skipped, but the track view
                    // is still refreshed.
                    if (currentIndex > -1)
                    {
                        ApplyRowBrush(currentIndex, BrushForParity(currentIndex));
                    }
                    RefreshTrackView();
                }
                else if (command == EmbeddedStrings.ReadEmbeddedString(3209))
                {
                    // The query interleaves separator strings with account id, name, session token
                    // and version, in that order.
                    string query = string.Concat(new string[]
                    {
                        EmbeddedStrings.ReadEmbeddedString(3253), AppSettings.AccountId,
                        EmbeddedStrings.ReadEmbeddedString(3262), AppSettings.AccountName,
                        EmbeddedStrings.ReadEmbeddedString(3283), AppSettings.SessionToken,
                        EmbeddedStrings.ReadEmbeddedString(3290), AppSettings.Version
                    });
                    // When not logged in, a message is shown and the method returns before any
                    // process is created.
                    if (!AppSettings.IsLoggedIn)
                    {
                        MessageBox.Show(EmbeddedStrings.ReadEmbeddedString(3299));
                        return;
                    }
                    string title = string.Concat(EmbeddedStrings.ReadEmbeddedString(3312), element.HeaderLabel.Text);
                    // An empty header gives an empty title, not the prefix on its own.
                    if (element.HeaderLabel.Text == "")
                    {
                        title = "";
                    }
                    string message = string.Concat(new string[]
                    {
                        EmbeddedStrings.ReadEmbeddedString(3315),
                        element.ItemKey,
                        string.Format(BitmapFactory.GetText(EmbeddedStrings.ReadEmbeddedString(3318)), string.Concat(title, EmbeddedStrings.ReadEmbeddedString(3315))),
                        EmbeddedStrings.ReadEmbeddedString(939),
                        AppSettings.ShareSuffix
                    });
                    // Dispose after Start frees only this Process object; the started program
                    // keeps running.
                    Process shareProcess = new Process();
                    shareProcess.StartInfo.FileName = EmbeddedStrings.ReadEmbeddedString(3337);
                    // Arguments are ShareUrl, a separator, the query, a second separator and the
                    // message encoded by errorLog.EncodeValue.
                    shareProcess.StartInfo.Arguments = string.Concat(new string[]
                    {
                        AppSettings.ShareUrl,
                        EmbeddedStrings.ReadEmbeddedString(3362),
                        query,
                        EmbeddedStrings.ReadEmbeddedString(3365),
                        errorLog.EncodeValue(message)
                    });
                    shareProcess.Start();
                    shareProcess.Dispose();
                }
                else if (command == EmbeddedStrings.ReadEmbeddedString(3220))
                {
                    string query = string.Concat(new string[]
                    {
                        EmbeddedStrings.ReadEmbeddedString(3253), AppSettings.AccountId,
                        EmbeddedStrings.ReadEmbeddedString(3262), AppSettings.AccountName,
                        EmbeddedStrings.ReadEmbeddedString(3283), AppSettings.SessionToken,
                        EmbeddedStrings.ReadEmbeddedString(3290), AppSettings.Version
                    });
                    if (!AppSettings.IsLoggedIn)
                    {
                        MessageBox.Show(EmbeddedStrings.ReadEmbeddedString(3299));
                        return;
                    }
                    Process commentProcess = new Process();
                    commentProcess.StartInfo.FileName = EmbeddedStrings.ReadEmbeddedString(3337);
                    // Each row field is encoded on its own. The signature is computed over the raw
                    // body text, then the detail text, then SignKey, not over the encoded values.
                    commentProcess.StartInfo.Arguments = string.Concat(new string[]
                    {
                        AppSettings.CommentUrl,
                        EmbeddedStrings.ReadEmbeddedString(3362),
                        query,
                        EmbeddedStrings.ReadEmbeddedString(3378),
                        errorLog.EncodeValue(element.ItemKey),
                        EmbeddedStrings.ReadEmbeddedString(3389),
                        errorLog.EncodeValue(element.HeaderLabel.Text),
                        EmbeddedStrings.ReadEmbeddedString(3398),
                        errorLog.EncodeValue(element.DetailText.Text),
                        EmbeddedStrings.ReadEmbeddedString(3407),
                        errorLog.EncodeValue(element.BodyText.Text),
                        EmbeddedStrings.ReadEmbeddedString(3416),
                        errorLog.ComputeSignature(string.Concat(element.BodyText.Text, element.DetailText.Text, AppSettings.SignKey))
                    });
                    commentProcess.Start();
                    commentProcess.Dispose();
                }
                else if (command == EmbeddedStrings.ReadEmbeddedString(3233))
                {
                    // Only when the selection was made in the list now shown can this row also be
                    // the current row.
                    if (tableName == columnName)
                    {
                        // The previous fallback row gets its parity brush back before
                        // fallbackIndex moves to this element.
                        ApplyRowBrush(fallbackIndex, BrushForParity(fallbackIndex));
                        ResetRowText(element);
                        fallbackIndex = element.TabIndex;
                        // thumbnailPanel children are offset by baseIndex. For example,
                        // currentIndex 12 with baseIndex 10 is child 2, which is then initialized
                        // again.
                        if (currentIndex != -1 && currentIndex == fallbackIndex)
                        {
                            PageElement selectedRow = thumbnailPanel.Children[currentIndex - baseIndex] as PageElement;
                            InitializeRow(selectedRow);
                        }
                    }
                    else
                    {
                        ApplyRowBrush(fallbackIndex, BrushForParity(fallbackIndex));
                        ResetRowText(element);
                    }
                    // Both paths end with this element as the fallback row.
                    fallbackIndex = element.TabIndex;
                }
                else if (command == EmbeddedStrings.ReadEmbeddedString(3244))
                {
                    fallbackIndex = element.TabIndex;
                    // Only one popup exists at a time, so an earlier one is removed from Plot
                    // first.
                    if (tip != null)
                    {
                        Plot.Children.Remove(tip);
                    }
                    tip = new PlaytypeMenuControl();
                    // The fourth option is hidden for the row named by activeTargetName.
                    // That is the playing file's path, and the option deletes the file.
                    if (Convert.ToString(element) == activeTargetName)
                    {
                        tip.fourthOptionPanel.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        tip.fourthOptionPanel.Visibility = Visibility.Visible;
                    }
                    // Clicks in the menu are routed to HandleCommand2.
                    tip.PlaytypeClick += new PlaytypeMenuControl.PlaytypeClickHandler(HandleCommand2);
                    tip.Width = 150;
                    tip.Height = 140;

                    // The popup starts at the mouse X inside the element, with its top 20 units
                    // above the element's bottom edge, in window coordinates.
                    Point elementOrigin = element.TranslatePoint(new Point(0, 0), this);
                    Point mousePosition = Mouse.GetPosition(element);
                    Canvas.SetLeft(tip, elementOrigin.X + mousePosition.X);
                    Canvas.SetTop(tip, elementOrigin.Y + element.Height - 20);

                    double originX = 0;
                    double originY = 0;
                    // If the popup would spill past the element's right edge, it is right-aligned
                    // instead. For example, width 400, mouse X 300 and popup width 150 give 450 >
                    // 400, so left becomes origin X + 250. originX = 1 anchors the render
                    // transform on the right.
                    if (mousePosition.X + tip.Width > element.Width)
                    {
                        Canvas.SetLeft(tip, elementOrigin.X + element.Width - tip.Width);
                        originX = 1;
                    }
                    // If the popup would pass the bottom of ContentCanvas, it is flipped above the
                    // row, and originY = 1 anchors the transform at the bottom.
                    if (Canvas.GetTop(tip) + tip.Height > Canvas.GetTop(ContentCanvas) + ContentCanvas.Height)
                    {
                        Canvas.SetTop(tip, elementOrigin.Y - tip.Height + 20);
                        originY = 1;
                    }
                    Point transformOrigin = new Point(originX, originY);

                    Plot.Children.Add(tip);
                    // A z-index of 1000 keeps the popup above the other Plot children.
                    Panel.SetZIndex(tip, 1000);
                    tip.RenderTransformOrigin = transformOrigin;
                    tip.ShowMenu();
                    isPositioned = true;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged, not rethrown, so steps already done in a branch stay in
                // effect.
                errorLog.WriteError(ex);
            }
        }
    }
}
