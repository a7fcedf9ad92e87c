/*
 * LoadChart reads database rows for the first entry of a file list into a dataSet table chosen by
 * a suffix. Unless dataOnly is set, it then adds PageItem bars to thumbnailPanel up to maxPages,
 * sizes ChartCanvas and fades the new bars in. AddBar builds each PageItem and wires its events
 * back to this window, so hovering goes through l_MouseEnter and l_MouseLeave and the tooltip goes
 * through ShowTooltip. ShowTooltip places Tooltip and stores gradientOrigin and isAnimating2,
 * which AnimateBar then reuses and clears when it saves a rating. Every method except l_MouseEnter
 * catches its own exceptions and sends them to errorLog.
 */
namespace App
{
    using System;
    using System.Collections;
    using System.Data;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    public partial class MainWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector
    {
        private void LoadChart(System.Collections.ArrayList files, string tableSuffix, 
                bool dataOnly)
        {
            // An empty list returns before any query, so the table and panel stay unchanged; only
            // files[0] is read after this.
            if ((files.Count == 0))
            {
                return;
            }
            try
            {
                string firstFile = Convert.ToString(files[0]);
                // The escaped first file name is placed between two embedded fragments to form the
                // condition of a scalar query, and that single result is appended to another
                // fragment to make the row query.
                string scalar = SqliteHelper.QueryScalar(
                        EmbeddedStrings.ReadEmbeddedString(2680), 
                        string.Concat(
                            EmbeddedStrings.ReadEmbeddedString(3448), 
                            SqliteHelper.EscapeQuotes(firstFile), 
                            EmbeddedStrings.ReadEmbeddedString(3599)), 
                        EmbeddedStrings.ReadEmbeddedString(1271));
                string query = string.Concat(
                        EmbeddedStrings.ReadEmbeddedString(4248), scalar);
                System.Data.DataTable sourceTable = SqliteHelper.QueryDataSet(query).Tables[0];
                // The count of bars before loading; the bar and fade loops below start here, so
                // existing bars are not rebuilt.
                int existingCount = this.thumbnailPanel.Children.Count;
                // rowNumber starts at the target table's current row count and is raised before
                // each copy, so with 10 rows already present, three source rows are numbered 11,
                // 12 and 13.
                int rowNumber = this.dataSet.Tables[string.Concat(
                                    EmbeddedStrings.ReadEmbeddedString(2128), 
                                    tableSuffix)].Rows.Count;
                int rowIndex = 0;
                for (; (rowIndex < sourceTable.Rows.Count); 
                    rowIndex = (rowIndex + 1))
                {
                    rowNumber = (rowNumber + 1);
                    System.Data.DataRow sourceRow = sourceTable.Rows[rowIndex];
                    System.Data.DataRow newRow = this.dataSet.Tables[string.Concat(
                                    EmbeddedStrings.ReadEmbeddedString(2128), 
                                    tableSuffix)].NewRow();
                    // The last argument is read again on every pass, and the table grows by one
                    // after each Add, so the rows added so far are taken off. With 10 existing and
                    // 3 source rows, every row gets 13.
                    this.CopyPageRow(sourceRow, newRow, rowNumber, 
                            (this.dataSet.Tables[string.Concat(
                                            EmbeddedStrings.ReadEmbeddedString(2128), 
                                            tableSuffix)].Rows.Count + sourceTable.Rows.Count - rowIndex));
                    this.dataSet.Tables[string.Concat(
                                        EmbeddedStrings.ReadEmbeddedString(2128), 
                                        tableSuffix)].Rows.Add(newRow);
                }
                // With dataOnly the method stops once the table is filled, with no bars, sizing,
                // paging or background load.
                if (dataOnly)
                {
                    return;
                }
                // Bars are counted against the table named by columnName and capped at maxPages:
                // with 120 rows, maxPages 100 and 40 existing bars, 60 bars are added, and none
                // are added if existingCount is already at or above the cap.
                int pageCount = this.dataSet.Tables[this.columnName].Rows.Count;
                if ((pageCount > this.maxPages))
                {
                    pageCount = this.maxPages;
                }
                for (int barIndex = existingCount; (barIndex < pageCount); barIndex = (barIndex + 1))
                {
                    this.AddBar();
                }
                // Height uses the full, uncapped row count times itemHeight, and is raised to the
                // value Holder1072 returns for ChartScroller when it is smaller.
                this.ChartCanvas.Height = 
                        (this.dataSet.Tables[this.columnName].Rows.Count * this.itemHeight);
                if ((this.ChartCanvas.Height < 
                        Holder1072.Invoke(this.ChartScroller)))
                {
                    this.ChartCanvas.Height = 
                            Holder1072.Invoke(
                                this.ChartScroller);
                }
                // ShowPage and StartBackgroundLoad run only after the bars exist.
                this.ShowPage();
                this.StartBackgroundLoad();
                if ((this.animateEnabled && !AppSettings.DisableEffects))
                {
                    // The delay uses the absolute child index, so with 10 existing bars the first
                    // new bar waits 1000 and the next 1100.
                    int childIndex = existingCount;
                    for (; (childIndex < this.thumbnailPanel.Children.Count); childIndex = (childIndex + 1))
                    {
                        PageItem item = (this.thumbnailPanel.Children[childIndex] as PageItem);
                        this.animator.AnimateOpacity(0d, 1d, item, 200d, (childIndex * 100));
                    }
                }
            }
            catch (System.Exception ex)
            {
                // A failure logs the exception and leaves any rows already added in the table.
                this.errorLog.Log(ex);
            }
        }
        
        private void AddBar()
        {
            // A blank bar: index -1 and filled false, so only the default setup in AddBar applies.
            this.AddBar(-1, false);
        }
        
        /// <summary>
        /// The bar is wired to HandleAction, l_MouseEnter, l_MouseLeave and ShowTooltip, each
        /// through two holders. It is sized from thumbnailPanel and TitleText, its texts are
        /// cleared, and it is appended to the end of thumbnailPanel.
        /// </summary>
        private void AddBar(int index, bool filled)
        {
            try
            {
                PageItem item = new PageItem();
                // SingletonHolder078 is first given 0 and is called again with the real index only
                // for filled bars.
                SingletonHolder078.Invoke(item, 0);
                item.Width = StaticHolder121.Invoke(this.thumbnailPanel);
                ServiceHolder031.Invoke(
                        item, new PageItem.BarCommand(this.HandleAction));
                ServiceHolder097.Invoke(
                        item, new PageItem.BarCommand(this.HandleAction));
                MouseEnterBinder.Invoke(
                        item, new System.Windows.Input.MouseEventHandler(this.l_MouseEnter));
                StaticHolder139.Invoke(
                        item, new System.Windows.Input.MouseEventHandler(this.l_MouseEnter));
                SharedHolder006.Invoke(
                        item, new System.Windows.Input.MouseEventHandler(this.l_MouseLeave));
                Holder112.Invoke(
                        item, new System.Windows.Input.MouseEventHandler(this.l_MouseLeave));
                SingletonHolder123.Invoke(
                        item, new PageItem.TooltipHandler(this.ShowTooltip));
                StaticHolder55.Invoke(
                        item, new PageItem.TooltipHandler(this.ShowTooltip));
                item.TitleText.Width = StaticHolder121.Invoke(this.TitleText);
                // TextPanel is placed 5 past the value returned for TitleText, and UpdateLayout
                // runs after that placement.
                Canvas.SetLeft(
                        item.TextPanel, (StaticHolder121.Invoke(item.TitleText) + 5d));
                item.UpdateLayout();
                item.TitleText.Text = "";
                item.HeaderLabel.Text = "";
                item.DetailText.Text = "";
                item.BodyText.Text = "";
                item.InfoText.Text = "";
                InstanceHolder139.Invoke(item, "");
                StaticHolder150.Invoke(item, 0);
                item.DetailPanel.Visibility = System.Windows.Visibility.Visible;
                Holder1282.Invoke(item.Backdrop, SingletonHolder113.Call());
                // Filled bars receive their index, a flag, a title and detail text, and their
                // DetailPanel is hidden instead of visible.
                if (filled)
                {
                    SingletonHolder078.Invoke(item, index);
                    Holder0462.Invoke(item, true);
                    string prefix = EmbeddedStrings.ReadEmbeddedString(4237);
                    string numbered, suffix;
                    // The shown number is index + 1 appended to an embedded prefix, and only its
                    // last two characters are kept. Index 11 gives "12", index 122 gives "23", and
                    // index 4 gives the prefix's last character followed by "5".
                    int number = (index + 1);
                    numbered=string.Concat(
                                prefix, number.ToString());
                    suffix=numbered.Substring(
                                (numbered.Length - 2), 2);
                    item.TitleText.Text = 
                            string.Concat(EmbeddedStrings.ReadEmbeddedString(
                                    2863), suffix);
                    // The detail text is InstanceHolder86 applied to PageOffsetHolder's result for
                    // ownerHandle and this index, together with an embedded string.
                    item.DetailText.Text = 
                            InstanceHolder86.Call(
                                PageOffsetHolder.Call(this.ownerHandle, index), 
                                EmbeddedStrings.ReadEmbeddedString(4102));
                    InstanceHolder139.Invoke(item, Convert.ToString(suffix));
                    item.DetailPanel.Visibility = System.Windows.Visibility.Hidden;
                }
                // Blank bars are added too. If anything above throws, the bar is never added, and
                // the panel count falls behind the table.
                this.thumbnailPanel.Children.Add(item);
            }
            catch (System.Exception ex)
            {
                this.errorLog.Log(ex);
            }
        }

        /// <summary>
        /// Reached through the tooltip handler AddBar registers, with label being the text the
        /// tooltip should anchor to.
        /// </summary>
        private void ShowTooltip(PageItem item, 
                System.Windows.Controls.TextBlock label)
        {
            try
            {
                this.Tooltip.Visibility = System.Windows.Visibility.Visible;
                // The slider value comes from an embedded column of the columnName row whose index
                // SingletonHolder081 returns for the item, converted by Holder014.
                this.Tooltip.SliderValue = 
                    Holder014.Call(
                        this.dataSet.Tables[this.columnName].Rows[SingletonHolder081.Invoke(
                                item)][EmbeddedStrings.ReadEmbeddedString(2427)]);
                this.Tooltip.MusicIndex = 
                        SingletonHolder081.Invoke(item);
                this.Tooltip.DbIndex = 
                        ServiceHolder150.Invoke(item);

                this.Tooltip.CurrentMode = item;

                // The label's top-left corner in window coordinates; the tooltip is centred
                // horizontally on that corner's X.
                System.Windows.Point position = label.TranslatePoint(new System.Windows.Point(0d, 0d), this);
                Canvas.SetLeft(
                        this.Tooltip, 
                        (position.X - 
                            (StaticHolder121.Invoke(this.Tooltip) / 2d)));
                // If the tooltip plus one itemHeight would pass the window height less
                // FooterBorder, the tooltip goes above the label and grows from the bottom centre.
                // Example: window 800, footer 50, tooltip 120, itemHeight 30, label Y 660 gives
                // 810 > 750, so the top is set to 540.
                if ((((position.Y + 
                            Holder1072.Invoke(this.Tooltip)) + 
                            this.itemHeight) > 
                            (Holder1072.Call(this) - 
                            Holder1072.Invoke(this.FooterBorder))))
                {
                    this.gradientOrigin = new System.Windows.Point(0.5, 1d);
                    Canvas.SetTop(
                        this.Tooltip, 
                        position.Y - Holder1072.Invoke(
                            this.Tooltip));
                }
                else
                {
                    this.gradientOrigin = new System.Windows.Point(0.5, 0d);
                    Canvas.SetTop(
                        this.Tooltip, 
                        (position.Y + 
                            Holder1072.Invoke(label)));
                }

                this.Tooltip.SetSliderValue();
                // Set here and cleared only at the end of AnimateBar.
                this.isAnimating2 = true;

                // Scales from 0 to 1 over 200, from the origin chosen above.
                this.animator.ScaleIn(this.Tooltip, this, 200, this.gradientOrigin, 0d, 1d);

            }
            catch (System.Exception ex)
            {
                this.errorLog.Log(ex);
            }
        }
        
        /// <summary>
        /// Saves the rating to the database row matched by the item's key and then to the in-memory
        /// row at musicIndex. It then scales Tooltip from 1 to 0 using the gradientOrigin kept from
        /// the last ShowTooltip, and shows the rating on the bar.
        /// </summary>
        private void AnimateBar(int rating, int musicIndex, int dbIndex, 
                PageItem item)
        {
            try
            {
                SqliteHelper.Update(
                        EmbeddedStrings.ReadEmbeddedString(2680), 
                        Holder067.Call(
                            EmbeddedStrings.ReadEmbeddedString(3654), (object)(rating)), 
                        string.Concat(
                            EmbeddedStrings.ReadEmbeddedString(3448), 
                            SqliteHelper.EscapeQuotes(
                                InstanceHolder39.Invoke(item)), 
                            EmbeddedStrings.ReadEmbeddedString(1238)));
                // The database update runs first; if it throws, the table, tooltip and bar text
                // stay unchanged and isAnimating2 stays true.
                this.dataSet.Tables[this.columnName].Rows[musicIndex][
                        EmbeddedStrings.ReadEmbeddedString(2427)] = (object)(rating);
                this.animator.ScaleIn(this.Tooltip, this, 200, this.gradientOrigin, 1d, 0d);
                item.BodyText.Text = rating.ToString();
                this.isAnimating2 = false; 
            }
            catch (System.Exception ex)
            {
                this.errorLog.Log(ex);
            }
        }
        
        private void l_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            try
            {
                PageItem item = sender as PageItem;

                // The two branches depend on whether tableName and columnName are equal under
                // ordinal comparison.
                if (string.Equals(this.tableName, 
                    this.columnName))
                {
                    // Here a bar that is neither fallbackIndex nor currentIndex gets its parity
                    // brush back. The fallback bar has its text reset only when it is not also
                    // current, and the current bar keeps its look.
                    if ((this.fallbackIndex != SingletonHolder081.Invoke(item)))
                    {
                        if ((SingletonHolder081.Invoke(item) != this.currentIndex))
                        {
                            this.ApplyRowBrush(SingletonHolder081.Invoke(
                                        item), BrushForParity(SingletonHolder081.Invoke(
                                            item)));
                        }
                    }
                    if ((this.fallbackIndex == SingletonHolder081.Invoke(item) && 
                        this.currentIndex != fallbackIndex))
                    {
                        this.ResetRowText(item);
                    }
                }
                else
                {
                    // In the other mode the hover border is cleared, the fallback bar has its text
                    // reset, and any other bar gets its parity backdrop without any check of
                    // currentIndex.
                    SingletonHolder004.Invoke(item.HoverBorder, null);
                    if ((this.fallbackIndex == SingletonHolder081.Invoke(
                                item)))
                    {
                        this.ResetRowText(item);
                    }
                    else
                    {
                        Holder1282.Invoke(item.Backdrop, BrushForParity(
                                SingletonHolder081.Invoke(item)));
                    }
                }
            }
            catch (System.Exception ex)
            {
                this.errorLog.Log(ex);
            }
        }
        
        private void l_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            PageItem item = sender as PageItem;
            // Unlike the leave handler, this has no try, so an exception here reaches the event's
            // caller.
            if (string.Equals(
                        this.tableName, this.columnName))
            {
                // When the names match, the current bar gets no hover border; otherwise every bar
                // gets one.
                if ((this.currentIndex != SingletonHolder081.Invoke(item)))
                {
                    SingletonHolder004.Invoke(
                            item.HoverBorder, StaticHolder47.Call());
                    return;
                }
            }
            else
            {
                SingletonHolder004.Invoke(
                        item.HoverBorder, StaticHolder47.Call());
            }
        }
    }
}
