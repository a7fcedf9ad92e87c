/*
 * Event handlers for a window that lists rows from the tables in dataSet. A click on one of
 * several text blocks rebuilds the table named by columnName from a DataView, then finds the
 * remembered row positions again. Helper methods paint the PageElement children of thumbnailPanel.
 * Other handlers resize, minimise or close the window. These methods share fields: the row
 * positions currentIndex and fallbackIndex, the visible range baseIndex to lastIndex, and the
 * brushes. Both close paths run DeleteTempFiles first. Only then do they call Holder069.Call(0) or
 * start the close animation.
 */
using System;
using System.Data;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
namespace App
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        private void txtptimes_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                // Preview is made visible before it is moved next to the clicked text.
                if (Holder0592.Invoke(Preview) == Visibility.Hidden)
                {
                    Holder033.Invoke(Preview, Visibility.Visible);
                }
                TextBlock txts = sender as TextBlock;
                // Highlight is passed false during the rebuild and true only at the end. An
                // exception jumps to the catch, which leaves it at false.
                SingletonHolder117.Invoke(Highlight, false);
                string mqlid = "";
                // Each clicked TextBlock is compared with five known text blocks through
                // CommandNames. A match sets lastValue to that block's embedded key. If none
                // matches, lastValue keeps its value from the previous click.
                if (Holder039.Equals(CommandNames.Invoke(txts), CommandNames.Invoke(TitleText)))
                {
                    lastValue = EmbeddedStrings.ReadEmbeddedString(2392);
                }
                if (Holder039.Equals(CommandNames.Invoke(txts), CommandNames.Invoke(HeaderLabel)))
                {
                    lastValue = EmbeddedStrings.ReadEmbeddedString(2405);
                }
                if (Holder039.Equals(CommandNames.Invoke(txts), CommandNames.Invoke(DetailText)))
                {
                    lastValue = EmbeddedStrings.ReadEmbeddedString(2418);
                }
                if (Holder039.Equals(CommandNames.Invoke(txts), CommandNames.Invoke(BodyText)))
                {
                    lastValue = EmbeddedStrings.ReadEmbeddedString(2427);
                }
                if (Holder039.Equals(CommandNames.Invoke(txts), CommandNames.Invoke(DetailLabel)))
                {
                    lastValue = EmbeddedStrings.ReadEmbeddedString(2438);
                }
                // isHidden flips on every click, whichever text was clicked. So successive clicks
                // alternate between imagePlay and imagePause and between the two embedded suffixes
                // joined to lastValue.
                isHidden = !isHidden;
                if (isHidden)
                {
                    StaticHolder73.Invoke(Preview, imagePlay);
                    mqlid = StaticHolder24.Call(lastValue, EmbeddedStrings.ReadEmbeddedString(4327));
                }
                else
                {
                    StaticHolder73.Invoke(Preview, imagePause);
                    mqlid = StaticHolder24.Call(lastValue, EmbeddedStrings.ReadEmbeddedString(4336));
                }
                // The measured text size and the text's position relative to the window place
                // Preview at the text's end. One coordinate is the position plus the size minus 2,
                // the other the position plus 1. For example, a position of 100 and a size of 50
                // give 148.
                Size sW = ActivationChecker.MeasureText(ServiceHolder037.Invoke(txts), Holder0652.Invoke(txts), Holder0622.Invoke(SharedHolder023.Invoke(txts)), true);
                Point point = Holder142.Invoke(txts, new Point(0, 0), this);
                ServiceHolder144.Call(Preview, SingletonHolder154.Call(ref point) + ServiceHolder046.Call(ref sW) - 2);
                StaticHolder140.Call(Preview, Holder042.Call(ref point) + 1);
                // -1 means no remembered row. A position that is -1 keeps its saved id at -1.
                int ntextindex = -1;
                int nmem = -1;
                if (currentIndex != -1)
                {
                    // The ids (column 1271) of the rows at currentIndex and fallbackIndex are read
                    // from the tableName table before the rebuild, because row positions can
                    // change afterwards.
                    ntextindex = Holder014.Call(Holder1142.Invoke(Holder0722.Invoke(SharedHolder104.Invoke(SharedHolder035.Invoke(SharedHolder107.Invoke(dataSet), tableName)), currentIndex), EmbeddedStrings.ReadEmbeddedString(1271)));
                }
                if (fallbackIndex != -1)
                {
                    nmem = Holder014.Call(Holder1142.Invoke(Holder0722.Invoke(SharedHolder104.Invoke(SharedHolder035.Invoke(SharedHolder107.Invoke(dataSet), tableName)), fallbackIndex), EmbeddedStrings.ReadEmbeddedString(1271)));
                }
                RenderRows();
                // A view over the columnName table gets mqlid. The table and the collection are
                // passed to SharedHolder128, a new table is made from the view, and
                // InstanceHolder24 receives columnName. The new table is then added to the
                // collection.
                DataView dv = ServiceHolder013.Invoke(SharedHolder035.Invoke(SharedHolder107.Invoke(dataSet), columnName));
                SharedHolder102.Invoke(dv, mqlid);
                SharedHolder128.Invoke(SharedHolder107.Invoke(dataSet), SharedHolder035.Invoke(SharedHolder107.Invoke(dataSet), columnName));
                DataTable pub = SharedHolder129.Invoke(dv);
                InstanceHolder24.Invoke(pub, columnName);
                InstanceHolder149.Invoke(SharedHolder107.Invoke(dataSet), pub);
                // pubal is looked up again by name, so the loop counts the rows of the rebuilt
                // table.
                DataTable pubal = SharedHolder035.Invoke(SharedHolder107.Invoke(dataSet), columnName);
                for (int i = 0; i < RowCounter.Invoke(SharedHolder104.Invoke(pubal)); i++)
                {
                    DataRow row = Holder0722.Invoke(SharedHolder104.Invoke(SharedHolder035.Invoke(SharedHolder107.Invoke(dataSet), columnName)), i);
                    // Positions are remapped only when the listed table is also the tableName
                    // table. For example, a row with id 7 that was at currentIndex 3 and now sits
                    // at 10 sets currentIndex to 10.
                    if (Holder039.Equals(columnName, tableName))
                    {
                        if (Holder014.Call(Holder1142.Invoke(row, EmbeddedStrings.ReadEmbeddedString(1271))) == ntextindex)
                        {
                            currentIndex = i;
                        }
                        if (Holder014.Call(Holder1142.Invoke(row, EmbeddedStrings.ReadEmbeddedString(1271))) == nmem)
                        {
                            fallbackIndex = i;
                        }
                    }
                    // Each row gets a value from FormatPageNumber with the row count and its
                    // 1-based place. For 25 rows, the first row gets FormatPageNumber(25, 1). The
                    // key chosen for TitleText is filled from GetLastPathSegment of two other
                    // columns.
                    ServiceHolder060.Invoke(row, EmbeddedStrings.ReadEmbeddedString(2362), FormatPageNumber(RowCounter.Invoke(SharedHolder104.Invoke(pubal)), i + 1));
                    ServiceHolder060.Invoke(row, EmbeddedStrings.ReadEmbeddedString(2392), GetLastPathSegment(Holder0622.Invoke(Holder1142.Invoke(row, EmbeddedStrings.ReadEmbeddedString(2381))), Holder0622.Invoke(Holder1142.Invoke(row, EmbeddedStrings.ReadEmbeddedString(2466)))));
                }
                ShowPage();
                StartBackgroundLoad();
                SingletonHolder117.Invoke(Highlight, true);
            }
            catch (Exception ex)
            {
                // Any failure here is only logged. Rows may then be left partly rebuilt.
                errorLog.LogError(ex);
            }
        }

        /// <summary>
        /// Repaints the thumbnail of data row ni, but only while ni is inside the window baseIndex
        /// (inclusive) to lastIndex (exclusive). The child used is ni - baseIndex. With baseIndex
        /// 20 and lastIndex 30, row 23 uses child 3 and row 30 is skipped. Every exception is
        /// swallowed, including a missing child or a failed cast.
        /// </summary>
        private void ApplyRowBrush(int ni, Brush newBrush)
        {
            try
            {
                if (ni == -1)
                {
                    return;
                }
                // The row is fetched before the range check, so an out-of-range ni ends in the
                // empty catch.
                DataRow row = Holder0722.Invoke(SharedHolder104.Invoke(SharedHolder035.Invoke(SharedHolder107.Invoke(dataSet), columnName)), ni);

                if (ni >= baseIndex)
                {
                    if (ni < lastIndex)
                    {
                        PageElement tmpme = Holder136.Invoke(ChildrenAccessor.Invoke(thumbnailPanel), ni - baseIndex) as PageElement;
                        SingletonHolder004.Invoke(tmpme.Icon, null);
                        // Rows whose column 2477 passes Holder026 get brushTimeline instead of the
                        // brush passed in.
                        if (Holder026.Call(Holder1142.Invoke(row, EmbeddedStrings.ReadEmbeddedString(2477))))
                        {
                            Holder1282.Invoke(tmpme.Backdrop, brushTimeline);
                        }
                        else
                        {
                            Holder1282.Invoke(tmpme.Backdrop, newBrush);
                        }
                    }
                }
            }
            catch
            {

            }

        }
        /// <summary>
        /// Clears Icon and cHeaderPanel on every child. Each Backdrop is then coloured by the
        /// parity of the number SingletonHolder081 returns for that element, not by the element's
        /// place in the panel.
        /// </summary>
        private void AlternateRowBrushes()
        { 
            for (int i = 0; i < ChildCounter.Invoke(ChildrenAccessor.Invoke(thumbnailPanel)); i++)
            {
                PageElement findme = Holder136.Invoke(ChildrenAccessor.Invoke(thumbnailPanel), i) as PageElement;
                SingletonHolder004.Invoke(findme.Icon, null);
                SingletonHolder004.Invoke(findme.cHeaderPanel, null);

                if (SingletonHolder081.Invoke(findme) % 2 == 1)
                {
                    Holder1282.Invoke(findme.Backdrop, brushText);
                }
                else
                {
                    Holder1282.Invoke(findme.Backdrop, brushSeek);
                }
            }
        }

        /// <summary>
        /// Odd indexes get brushText and the rest get brushSeek. In C#, -3 % 2 is -1, so negative
        /// odd indexes get brushSeek.
        /// </summary>
        private Brush BrushForParity(int index)
        {
            if (index % 2 == 1)
            {
                return brushText;
            }
            return brushSeek;
        }

        private void ResetRowTag(PageElement element)
        {
            SingletonHolder004.Invoke(element.cHeaderPanel, null);
        }

        /// <summary>
        /// The Backdrop is cleared, while cHeaderPanel gets brushHover and Icon gets the value of
        /// StaticHolder47.Call().
        /// </summary>
        private void InitializeRow(PageElement element)
        {
            Holder1282.Invoke(element.Backdrop, null);
            SingletonHolder004.Invoke(element.cHeaderPanel, brushHover);
            SingletonHolder004.Invoke(element.Icon, StaticHolder47.Call());
        }

        /// <summary>
        /// Same icon as InitializeRow, but without touching the backdrop or header.
        /// </summary>
        private void ResetRowText(PageElement element)
        {
            SingletonHolder004.Invoke(element.Icon, StaticHolder47.Call());
        }
        /// <summary>
        /// Cleanup shared by both close paths. New delegates for AnimateBar, ResetPosition and
        /// ShowImage go to the Tooltip, Marker and sliderSeek calls. isUpdateSuspended is set, the
        /// timer is passed on, and window state is saved. Finally the files of a folder under
        /// AppSettings.DataDirectory are deleted.
        /// </summary>
        private void DeleteTempFiles()
        {
            try
            {
                Holder096.Invoke(Tooltip, new PlayerControl.SavePingHandler(AnimateBar));
                InstanceHolder102.Invoke(Marker, new BarMarker.ResetHandler(ResetPosition));
                StaticHolder88.Invoke(sliderSeek, new ColorPickerPanel.ColorSelectedHandler(ShowImage));
                isUpdateSuspended = true;
                Holder0972.Invoke(autoAdvanceTimer);
                Holder148.Call();
                bool isDelBass = InstanceHolder042.Call();
                SharedHolder050.Invoke(SharedHolder104.Invoke(SharedHolder035.Invoke(SharedHolder107.Invoke(dataSet), tableName)));
                // DoEvents runs between clearing the tableName rows and saving window state.
                MainApplication.DoEvents();
                SaveWindowState();
                bool animationCanDel = Holder1382.Call(streamHandle);
                bool bdel = Holder1192.Call(streamHandle);
                bool bdel2 = SingletonHolder069.Call();
                // InstanceHolder042 is called a second time, after the streamHandle calls.
                InstanceHolder042.Call();

                DirectoryInfo TheFolder = InstanceHolder16.Call(StaticHolder24.Call(AppSettings.DataDirectory, EmbeddedStrings.ReadEmbeddedString(4347)));

                FileInfo[] fileInfo = Holder1132.Invoke(TheFolder);
                foreach (FileInfo NextFile in fileInfo)
                {
                    try
                    {
                        // Each deletion has its own catch, so one file that cannot be deleted does
                        // not stop the rest.
                        Holder135.Invoke(NextFile);
                    }
                    catch
                    {

                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Cleanup always runs first. With animations on, the window scales from 1 to 0 about its
        /// centre over 400, and InitializeLogging runs when the animator reports completion. Each
        /// call adds another Completed handler to the shared animator.
        /// </summary>
        private void CloseWithAnimation()
        {
            DeleteTempFiles();
            if (!AppSettings.DisableAnimations)
            {
                Animator closeform = animator;
                closeform.Completed += new Animator.AnimationCompletedHandler(InitializeLogging);
                animator.AnimateScale(this, this, 400, new Point(0.5, 0.5), 1, 0);
            }
            else
            {
                Holder069.Call(0);
            }
        }
        private void namemain_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            DeleteTempFiles();
            Holder069.Call(0);
        }

        /// <summary>
        /// isEdgeSnapped toggles between two layouts. One fills the work area with its origin at 0,
        /// 0. The other is 800 by 600, centred in the work area.
        /// </summary>
        private void closeMax1_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (!isEdgeSnapped)
            {
                Rect workArea = StaticHolder95.Call();
                Holder066.Call(this, Holder0082.Call(ref workArea));
                // The work area is read again before each use, because its value is passed by ref.
                workArea = StaticHolder95.Call();
                Holder052.Call(this, Holder126.Call(ref workArea));
                LeftSetter.Call(this, 0);
                Holder0572.Call(this, 0);
                UpdateWindowFrame();
                templateHost.RefreshLayout();
                isEdgeSnapped = true;
            }
            else
            {
                Holder066.Call(this, 800);
                Holder052.Call(this, 600);
                Rect workArea = StaticHolder95.Call();
                // Each centring offset is half the difference between the work-area size and the
                // window size. For example, 1040 and 600 give 220.
                Holder0572.Call(this, (Holder0082.Call(ref workArea) - StaticHolder121.Call(this)) / 2);
                workArea = StaticHolder95.Call();
                LeftSetter.Call(this, (Holder126.Call(ref workArea) - Holder1072.Call(this)) / 2);
                templateHost.RefreshLayout();
                isEdgeSnapped = false;
                UpdateWindowFrame();
            }
            UpdateLayout();
        }

        private void closeCha1_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            CloseWithAnimation();
        }

        private void closeMin1_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Minimises only when the window is not already minimised. True is then passed to
            // ServiceHolder072 with the event args in either case.
            if (SingletonHolder072.Call(this) != System.Windows.WindowState.Minimized)
            {
                SingletonHolder153.Call(this, System.Windows.WindowState.Minimized);
            }
            ServiceHolder072.Invoke(e, true);
        }

        private void cavmain_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {

        }
    }
}
