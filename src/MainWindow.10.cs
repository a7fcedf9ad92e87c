/*
 * Fills the reused PageElement slots of thumbnailPanel with the rows of the current page. For a
 * local source, ShowPage only restyles the existing slots. Otherwise it maps a window of DataSet
 * rows onto the slots in order; the window's start comes from scrollOffset and itemHeight, and its
 * size is capped at maxPages. It writes baseIndex and lastIndex to bound the rows now shown, then
 * checks currentIndex and fallbackIndex against them to restyle single slots. Which table is read
 * depends on whether tableName equals columnName, and only that case calls RenderRows first and
 * updates the slot icons.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace App
{
    /// <summary>
    /// Lógica de interacción para MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        private void ShowPage()
        {
            // Any exception during the refresh goes to errorLog and is swallowed, so the slots can
            // be left partly updated.
            try
            {
                Tooltip.Visibility = Visibility.Hidden;

                // For a local source, currentIndex is used directly as a child index, with no
                // baseIndex offset. Every slot is reset, then only the current one gets its icon
                // and InitializeRow.
                if (isLocalSource)
                {
                    PageElement current = thumbnailPanel.Children[currentIndex] as PageElement;
                    for (int i = 0; i < thumbnailPanel.Children.Count; i++)
                    {
                        PageElement element = thumbnailPanel.Children[i] as PageElement;
                        element.Icon.Visibility = Visibility.Hidden;
                        element.Backdrop.Background = BrushForParity(i);
                        element.BackgroundImage.Source = null;
                        element.HoverBorder.Source = null;
                    }
                    current.Icon.Visibility = Visibility.Visible;
                    InitializeRow(current);
                    return;
                }

                // Only this branch calls RenderRows before reading rows, and it reads the table
                // named by tableName; the other branch reads the table named by columnName.
                if (Equals(tableName, columnName))
                {
                    RenderRows();

                    DataRowCollection rows = dataSet.Tables[tableName].Rows;

                    // visible is min(rows.Count, maxPages), the most slots that get filled.
                    // thumbnailPanel needs at least that many children, since slots are indexed
                    // from 0.
                    int visible = rows.Count;
                    if (visible > maxPages)
                    {
                        visible = maxPages;
                    }

                    // first is the row at the top of the viewport, and moving the panel down to
                    // first * itemHeight keeps the reused slots under it. Example: scrollOffset
                    // 130 and itemHeight 40 give first 3 and a top of 120.
                    int first = Convert.ToInt32(Math.Floor(scrollOffset / itemHeight));

                    Canvas.SetTop(thumbnailPanel, first * itemHeight);

                    baseIndex = first;

                    // lastIndex is an exclusive end clamped to rows.Count. Example: with 50 rows,
                    // maxPages 20 and first 3, lastIndex is 23 and rows 3 to 22 fill slots 0 to
                    // 19. With 10 rows and first 3, lastIndex is 10 and only rows 3 to 9 fill
                    // slots 0 to 6.
                    if (first + visible > rows.Count)
                    {
                        lastIndex = rows.Count;
                    }
                    else
                    {
                        lastIndex = first + visible;
                    }

                    int slot = 0;

                    for (int r = baseIndex; r < first + visible; r++)
                    {
                        // Stops once the window runs past the last row, leaving slot as the count
                        // of filled slots.
                        if (r >= rows.Count)
                        {
                            break;
                        }

                        PageElement element = thumbnailPanel.Children[slot] as PageElement;

                        element.Visibility = Visibility.Visible;
                        // Images are cleared because each call can put a different row into the
                        // same slot.
                        element.BackgroundImage.Source = null;
                        element.HoverBorder.Source = null;

                        DataRow row = rows[r];

                        // TabIndex holds the absolute row index, so the brush chosen below follows
                        // the row and not the slot it lands in.
                        element.TabIndex = r;

                        element.TitleText.Text = string.Concat(Convert.ToString(row[EmbeddedStrings.ReadEmbeddedString(2362)]), EmbeddedStrings.ReadEmbeddedString(3560), Convert.ToString(row[EmbeddedStrings.ReadEmbeddedString(2392)]));
                        element.HeaderLabel.Text = Convert.ToString(row[EmbeddedStrings.ReadEmbeddedString(2405)]);
                        element.DetailText.Text = Convert.ToString(row[EmbeddedStrings.ReadEmbeddedString(2457)]);
                        element.BodyText.Text = Convert.ToString(row[EmbeddedStrings.ReadEmbeddedString(2427)]);
                        element.ItemKey = Convert.ToString(row[EmbeddedStrings.ReadEmbeddedString(2381)]);
                        element.InfoText.Text = Convert.ToString(row[EmbeddedStrings.ReadEmbeddedString(2438)]);
                        element.ToolTip = Convert.ToString(row[EmbeddedStrings.ReadEmbeddedString(2466)]);
                        element.ItemId = Convert.ToInt32(row[EmbeddedStrings.ReadEmbeddedString(1271)]);

                        // A true value in this flag column replaces the BrushForParity brush with
                        // brushTimeline.
                        if (Convert.ToBoolean(row[EmbeddedStrings.ReadEmbeddedString(2477)]))
                        {
                            element.Backdrop.Background = brushTimeline;
                        }
                        else
                        {
                            element.Backdrop.Background = BrushForParity(element.TabIndex);
                        }
                        slot++;
                    }
                    // Hides the slots past the last filled one so they show no stale row.
                    for (int i = slot; i < thumbnailPanel.Children.Count; i++)
                    {
                        PageElement unused = thumbnailPanel.Children[i] as PageElement;
                        unused.Visibility = Visibility.Collapsed;
                    }
                    // This runs after the fill loop, so its styling of the fallbackIndex row wins
                    // over what the loop set. fallbackIndex - baseIndex is that row's slot; the
                    // range check keeps it inside the filled slots.
                    if (fallbackIndex >= baseIndex && fallbackIndex < lastIndex)
                    {
                        DataRow dataRow = rows[fallbackIndex];
                        PageElement fallback = thumbnailPanel.Children[fallbackIndex - baseIndex] as PageElement;
                        if (Convert.ToBoolean(dataRow[EmbeddedStrings.ReadEmbeddedString(2477)]))
                        {
                            fallback.Backdrop.Background = brushTimeline;
                        }
                        else
                        {
                            ResetRowText(fallback);
                        }
                    }
                    // When the current row is in the window, its slot gets InitializeRow and the
                    // only visible icon. Otherwise every icon is hidden, so no slot marks a row
                    // that has scrolled away.
                    if (currentIndex >= baseIndex && currentIndex < lastIndex)
                    {
                        PageElement playing = thumbnailPanel.Children[currentIndex - baseIndex] as PageElement;
                        InitializeRow(playing);
                        for (int i = 0; i < thumbnailPanel.Children.Count; i++)
                        {
                            PageElement element = thumbnailPanel.Children[i] as PageElement;
                            element.Icon.Visibility = Visibility.Hidden;
                        }
                        playing.Icon.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        for (int i = 0; i < thumbnailPanel.Children.Count; i++)
                        {
                            PageElement element = thumbnailPanel.Children[i] as PageElement;
                            element.Icon.Visibility = Visibility.Hidden;
                        }
                    }
                }
                else
                {
                    // Same window arithmetic as the tableName branch, but without RenderRows, and
                    // Icon visibility is left as it was.
                    DataRowCollection rows = dataSet.Tables[columnName].Rows;

                    int visible = rows.Count;
                    if (visible > maxPages)
                    {
                        visible = maxPages;
                    }

                    int first = Convert.ToInt32(Math.Floor(scrollOffset / itemHeight));

                    Canvas.SetTop(thumbnailPanel, first * itemHeight);

                    baseIndex = first;

                    if (first + visible > rows.Count)
                    {
                        lastIndex = rows.Count;
                    }
                    else
                    {
                        lastIndex = first + visible;
                    }

                    int slot = 0;

                    for (int r = baseIndex; r < first + visible; r++)
                    {
                        if (r >= rows.Count)
                        {
                            break;
                        }

                        PageElement element = thumbnailPanel.Children[slot] as PageElement;

                        element.Visibility = Visibility.Visible;
                        element.BackgroundImage.Source = null;
                        element.HoverBorder.Source = null;

                        DataRow row = rows[r];

                        element.TabIndex = r;

                        element.TitleText.Text = string.Concat(Convert.ToString(row[EmbeddedStrings.ReadEmbeddedString(2362)]), EmbeddedStrings.ReadEmbeddedString(3560), Convert.ToString(row[EmbeddedStrings.ReadEmbeddedString(2392)]));
                        element.HeaderLabel.Text = Convert.ToString(row[EmbeddedStrings.ReadEmbeddedString(2405)]);
                        element.DetailText.Text = Convert.ToString(row[EmbeddedStrings.ReadEmbeddedString(2457)]);
                        element.BodyText.Text = Convert.ToString(row[EmbeddedStrings.ReadEmbeddedString(2427)]);
                        element.ItemKey = Convert.ToString(row[EmbeddedStrings.ReadEmbeddedString(2381)]);
                        element.InfoText.Text = Convert.ToString(row[EmbeddedStrings.ReadEmbeddedString(2438)]);
                        element.ToolTip = Convert.ToString(row[EmbeddedStrings.ReadEmbeddedString(2466)]);
                        element.ItemId = Convert.ToInt32(row[EmbeddedStrings.ReadEmbeddedString(1271)]);

                        if (Convert.ToBoolean(row[EmbeddedStrings.ReadEmbeddedString(2477)]))
                        {
                            element.Backdrop.Background = brushTimeline;
                        }
                        else
                        {
                            element.Backdrop.Background = BrushForParity(element.TabIndex);
                        }
                        slot++;
                    }

                    // Leftover slots are collapsed here too, so a later page with more rows can
                    // reuse them.
                    int next = slot;
                    while (next < thumbnailPanel.Children.Count)
                    {
                        thumbnailPanel.Children[next].Visibility = Visibility.Collapsed;
                        next++;
                    }

                    // Same fallback restyling as the other branch; no current-row handling follows
                    // it here.
                    if (fallbackIndex >= baseIndex && fallbackIndex < lastIndex)
                    {
                        DataRow dataRow = rows[fallbackIndex];
                        PageElement fallback = thumbnailPanel.Children[fallbackIndex - baseIndex] as PageElement;
                        if (Convert.ToBoolean(dataRow[EmbeddedStrings.ReadEmbeddedString(2477)]))
                        {
                            fallback.Backdrop.Background = brushTimeline;
                        }
                        else
                        {
                            ResetRowText(fallback);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                errorLog.Log(ex);
            }
        }
    }
}
