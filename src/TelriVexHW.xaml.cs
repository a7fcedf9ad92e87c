/*
 * Event handlers for the main window. A press anywhere in the window first closes each pop-up
 * panel that the press did not land on. Ctrl shortcuts read from the KeyboardShortcuts table call
 * the same handlers as the on-screen buttons. The bar buttons open menus, the search window,
 * dialogs and links. Handlers often call one another with null arguments, so those targets must
 * work without a sender or event data. LoadPageFields has to fill the page* key names before
 * namemain_PreviewKeyDown can match any key. Several handlers pass any exception to
 * errorLog.ExceptReport instead of letting it escape the event.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Data.SQLite;
using System.Diagnostics;
using System.Windows.Input;
using System.Drawing;
using System.Windows.Media.Animation;
using System.Web;
using System.Xml.Serialization;
using System.Runtime.Serialization.Json;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Shell;
using System.Windows.Documents.Serialization;
using System.Windows.Interop;
using System.Timers;


namespace App
{
    public partial class MainWindow : Window
    {
        #region 窗体事件

        /// <summary>
        /// Closes pop-ups when the press lands elsewhere: each block compares the press source with
        /// one panel, and often with the control that opens it, then hides the panel if it is
        /// showing. This is a Preview (tunneling) handler, so it runs before the pressed control's
        /// own handlers, and an opener can still show its panel after this one has hidden it.
        /// </summary>
        private void cavmain_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (e.Source != pageLoader)
                {
                    // Runs only after contentLoaded is set. Pressing anywhere except pageLoader or
                    // previewImage then calls lf_PreviewMouseLeftButtonDown with null arguments.
                    if (e.Source != previewImage && contentLoaded)
                    {
                        lf_PreviewMouseLeftButtonDown(null, null);
                    }
                }

                if (e.Source != dataStore)
                {
                    // dataStore is hidden only when the press source is a CarouselControl2, not on
                    // every outside press, and never when expandButton is the source.
                    if (e.Source.GetType() == typeof(CarouselControl2))
                    {
                        if (dataStore.Visibility == Visibility.Visible)
                        {
                            if (e.Source != expandButton)
                            {
                                dataStore.Hide();
                            }
                        }
                    }

                }

                if (e.Source != tip)
                {
                    // isPositioned marks the tip menu as open, and ToggleMenu closes it. The flag
                    // is cleared on every press outside tip, whether it was set or not.
                    if (isPositioned == true)
                    {
                        tip.ToggleMenu();
                    }
                    isPositioned = false;
                }

                if (e.Source != Tooltip)
                {
                    // isAnimating2 means Tooltip was scaled up. It is scaled from 1 to 0 about
                    // gradientOrigin, and the flag is cleared so later presses skip the animation.
                    if (isAnimating2)
                    {
                        animator.ScaleIn(Tooltip, this, 200, gradientOrigin, 1, 0);
                        isAnimating2 = false;
                    }
                }

                if (e.Source != firstThumbnail)
                {
                    // firstThumbnail opens sliderSeek (see image3_MouseLeftButtonDown), so a press
                    // on either one leaves the panel open.
                    if (e.Source != sliderSeek)
                    {
                        if (sliderSeek.Visibility != Visibility.Hidden)
                        {
                            sliderSeek.HidePanel();
                        }
                    }
                }

                // secondThumbnail opens buttonPlay (see image4_MouseLeftButtonDown), so a press on
                // either one leaves the menu open.
                if (e.Source != secondThumbnail && e.Source != buttonPlay)
                {
                    if (buttonPlay.Visibility != Visibility.Hidden)
                    {
                        buttonPlay.Hide();
                    }
                }

                if (e.Source != zoomButton)
                {
                    // previousTarget can be null. It is hidden only when it is set, showing and
                    // not the press source, and a press on zoomButton leaves it alone.
                    if (e.Source != previousTarget && previousTarget != null)
                    {
                        if (previousTarget.Visibility != Visibility.Hidden)
                        {
                            previousTarget.Hide();
                        }
                    }
                }
            }
            catch (Exception  m)
            {
                errorLog.ExceptReport(m);
            }
            

        }

        /// <summary>
        /// Each stored key name is compared with e.Key.ToString(), so the table must hold Key enum
        /// names such as "Left". The checks are separate ifs, not else-ifs, so two actions stored
        /// with the same key both run.
        /// </summary>
        private void namemain_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // This bitwise test also passes when other modifiers are held with Ctrl, for
                // example Ctrl+Shift.
                if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
                {

                    if (string.Equals(pageTitle, e.Key.ToString()))
                    {
                        cavleftset_MouseLeftButtonDown(null, null);
                    }
                    if (string.Equals(pageSubtitle, e.Key.ToString()))
                    {
                        Image_MouseLeftButtonDown_4(null, null);
                    }
                    if (string.Equals(pageBody, e.Key.ToString()))
                    {
                        Image_MouseLeftButtonDown_3(null, null);
                    }
                    if (string.Equals(pageNote, e.Key.ToString()))
                    {
                        dataStore.volumeSlider.Value = 0;
                    }
                    if (string.Equals(pageSource, e.Key.ToString()))
                    {
                        // The volume moves in steps of 20 and is clamped to 0..100. From 90, +20
                        // gives 110, which is set back to 100.
                        dataStore.volumeSlider.Value = dataStore.volumeSlider.Value + 20;
                        if (dataStore.volumeSlider.Value >= 100)
                        {
                            dataStore.volumeSlider.Value = 100;
                        }

                    }
                    if (string.Equals(pageLink, e.Key.ToString()))
                    {
                        // From 10, -20 gives -10, which is set back to 0.
                        dataStore.volumeSlider.Value = dataStore.volumeSlider.Value - 20;
                        if (dataStore.volumeSlider.Value <= 0)
                        {
                            dataStore.volumeSlider.Value = 0;
                        }
                    }

                    // Play/pause toggles at most once per 50 ms, which ignores fast key repeat. A
                    // press at t=0 toggles, a repeat at t=30 is dropped, and one at t=60 toggles
                    // again. lastUpdate changes only when the play key matched.
                    TimeSpan span = DateTime.Now - lastUpdate;
                    if (span.TotalMilliseconds > 50)
                    {
                        if (string.Equals(pageCaption, e.Key.ToString()))
                        {
                            imgplay_MouseLeftButtonDown(null, null);
                            lastUpdate = DateTime.Now;
                        }
                    }

                    if (string.Equals(pageStatus, e.Key.ToString()))
                    {
                        ResetViewer();
                    }
                    if (string.Equals(pageFooter, e.Key.ToString()))
                    {
                        imgsearch_MouseLeftButtonDown(null, null);
                    }
                }
            }
            catch (Exception m)
            {
                errorLog.ExceptReport(m);
            }
           


        }

        /// <summary>
        /// Reads the Ctrl shortcuts that the key bindings page saves. The fields take the page's
        /// keys in the page's order, which namemain_PreviewKeyDown follows: the add-files panel,
        /// previous, next, mute, louder, quieter, play or pause, stop and search.
        /// </summary>
        private void LoadPageFields()
        {
            // Only the first row with local=0 is used. An empty result throws here. The call from
            // ExecuteCommand is inside its catch.
            System.Data.DataRow keys = SqliteHelper.QueryDataSet("Select * FROM KeyboardShortcuts where local=0").Tables[0].Rows[0];
            pageTitle = keys["FindInFiles"].ToString();
            pageSubtitle = keys["Left"].ToString();
            pageBody = keys["Right"].ToString();
            pageNote = keys["Mute"].ToString();
            pageSource = keys["Up"].ToString();
            pageLink = keys["Down"].ToString();
            pageCaption = keys["Like"].ToString();
            pageStatus = keys["Stop"].ToString();
            pageFooter = keys["Search"].ToString();
        }

        /// <summary>
        /// The bar buttons grow a little under the pointer, as the options of the pop-up panels
        /// do, and shrink back when it leaves.
        /// </summary>
        private void btn_MouseEnter(object sender, MouseEventArgs e)
        {
            // The arguments are duration, origin, start scale and end scale. Enter grows from 1 to
            // 1.1 about the centre, and leave reverses it.
            animator.ScaleIn(sender as FrameworkElement, this, 200, new System.Windows.Point(0.5, 0.5), 1, 1.1);
        }

        private void btn_MouseLeave(object sender, MouseEventArgs e)
        {
            animator.ScaleIn(sender as FrameworkElement, this, 200, new System.Windows.Point(0.5, 0.5), 1.1, 1);
        }

        /// <summary>
        /// The side panels stand for the missing title bar: pressing on the panel itself, not on
        /// one of its buttons or texts, moves the window. The new place is recorded as a resize
        /// records the new size.
        /// </summary>
        private void cavtopnew_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Presses that start on a child element have a different OriginalSource, so they never
            // start a move.
            if (e.OriginalSource == sender)
            {
                errorLog.DragMoveWindow(this);
                UpdateWindowFrame();
            }
        }

        private void canvas2_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // canvas2 shares the move logic. It passes itself as sender, so only presses on
            // canvas2's own surface move the window.
            cavtopnew_MouseDown(sender, e);
        }

        /// <summary>
        /// A double click on a side panel maximizes or restores the window, as the maximize button
        /// does. Handling it keeps the second press from starting a move.
        /// </summary>
        private void namemain_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (e.OriginalSource == MarkerCanvas || e.OriginalSource == bottomCanvas)
            {
                // Passes its own sender and event data on to the maximize handler.
                closeMax1_MouseLeftButtonDown(sender, e);
                e.Handled = true;
            }
            // In card mode a double click on the card itself, not on an item, brings the full
            // window back.
            if (isAnimating && e.OriginalSource == card.ItemsCanvas)
            {
                Image_MouseLeftButtonDown(sender, e);
                e.Handled = true;
            }
        }



        private void scrollViewer1_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // scrollOffset follows the scroller on every change. ShowPage runs only when the
            // vertical offset moved, not on horizontal or size-only changes.
            scrollOffset = ChartScroller.VerticalOffset;
            if (e.VerticalChange != 0)
            {
                ShowPage();
            }
        }

        /// <summary>
        /// Stores the window geometry in the four level fields: TrebleLevelLeft holds the width,
        /// TrebleLevelRight the height, BassLevelRight the top and BassLevelLeft the left. Any
        /// reader of these fields has to follow this mapping.
        /// </summary>
        public  void UpdateWindowFrame()
        {
            TrebleLevelLeft = this.ActualWidth;
            TrebleLevelRight = this.ActualHeight;
            BassLevelRight = this.Top;
            BassLevelLeft = this.Left;
        }

        private void image3_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The 240-wide panel is centred under firstThumbnail. With the thumbnail at x=300 and
            // 40 wide, left = 300 - (240-40)/2 = 200, and top is just below the thumbnail.
            sliderSeek.Width = 240;
            sliderSeek.Height = 90;
            sliderSeek.Visibility = Visibility.Visible;

            // pageName is the path last set by ShowImage, so the current background shows as
            // selected.
            sliderSeek.SelectedBackground = pageName;
            System.Windows.Point lp = firstThumbnail.TranslatePoint(new System.Windows.Point(0, 0), this);
            Canvas.SetLeft(sliderSeek, lp.X - (sliderSeek.Width - firstThumbnail.Width) / 2);
            Canvas.SetTop(sliderSeek, lp.Y + firstThumbnail.Height);
            sliderSeek.ApplySelectedBackground();
        }

        private void ShowImage(string path)
        {
            // Sets the current path, loads it as the background, then saves it with
            // SqliteHelper.Update.
            pageName = path;
            LoadBackground(path);
            // Each single quote is doubled because the path is formatted into SQL text inside a
            // quoted literal. A null path stays null.
            string safePath = path == null ? null : path.Replace("'", "''");
            SqliteHelper.Update(EmbeddedStrings.ReadEmbeddedString(1197), string.Format(EmbeddedStrings.ReadEmbeddedString(4362), safePath, EmbeddedStrings.ReadEmbeddedString(1238)), EmbeddedStrings.ReadEmbeddedString(1241));
        }

        private void image4_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            System.Windows.Point lp = secondThumbnail.TranslatePoint(new System.Windows.Point(0, 0), this);
            buttonPlay.Width = 170;
            buttonPlay.Height = 150;
            // Unregistered users see the help item instead of the main page item, and registered
            // users see the reverse. ExecuteCommand checks registration again before opening the
            // main page.
            if (AppSettings.IsRegistered==false)
            {
                buttonPlay.mainPageItem.Visibility = Visibility.Collapsed;
                buttonPlay.Height = 150;
                buttonPlay.helpItem.Visibility = Visibility.Visible;
            }
            else
            {
                buttonPlay.mainPageItem.Visibility = Visibility.Visible;
                buttonPlay.helpItem.Visibility = Visibility.Collapsed;
            }
            
            // Centres buttonPlay under secondThumbnail, using the same formula as
            // image3_MouseLeftButtonDown.
            Canvas.SetLeft(buttonPlay, lp.X - (buttonPlay.Width - secondThumbnail.Width) / 2);
            Canvas.SetTop(buttonPlay, lp.Y + secondThumbnail.Height);
            buttonPlay.Show();

        }

        /// <summary>
        /// Opens the search over the shown playlist, once: tb_MouseLeftButtonDown points an open
        /// search at the next playlist shown, so it stays open beside the window.
        /// </summary>
        private void imgsearch_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Searches every open window for a DialogHost whose content is an ItemPicker, and
                // brings that one forward instead of opening a second.
                for (int i = 0; i < Application.Current.Windows.Count; i++)
                {
                    DialogHost open = Application.Current.Windows[i] as DialogHost;
                    if (open != null && open.Content is ItemPicker)
                    {
                        open.Activate();
                        return;
                    }
                }
                ItemPicker picker = new ItemPicker();
                // The picker searches the table shown right now, dataSet.Tables[columnName]. Its
                // choice comes back through ShowSearchResult.
                picker.Table = dataSet.Tables[columnName];
                picker.selectitem += new ItemPicker.ItemSelectedHandler(ShowSearchResult);
                DialogHost host = new DialogHost();
                host.Content = picker;
                // An owned window stays above this window and closes when it closes.
                host.Owner = this;
                host.Show();
            }
            catch (Exception m)
            {
                errorLog.ExceptReport(m);
            }
        }

        /// <summary>
        /// A found song (by its id) is selected and scrolled to the middle of the list, as
        /// RefreshTrackView scrolls; asked to play, it plays as a clicked row does.
        /// </summary>
        private void ShowSearchResult(int id, bool isplay)
        {
            try
            {
                // Linear search on the id column. The first matching row wins, and an id that
                // matches no row changes nothing.
                System.Data.DataRowCollection rows = dataSet.Tables[columnName].Rows;
                for (int i = 0; i < rows.Count; i++)
                {
                    if (Convert.ToInt32(rows[i][EmbeddedStrings.ReadEmbeddedString(1271)]) != id)
                    {
                        continue;
                    }
                    // Gives the previous highlighted row back its normal alternating brush before
                    // fallbackIndex moves to the found row.
                    ApplyRowBrush(fallbackIndex, BrushForParity(fallbackIndex));
                    fallbackIndex = i;
                    if (isplay)
                    {
                        // Playing makes the searched table current and leaves scrolling to
                        // RefreshTrackView.
                        currentIndex = i;
                        tableName = columnName;
                        RefreshTrackView();
                        return;
                    }
                    // Puts the row's bottom edge at the middle of the view. With i=9, itemHeight
                    // 30 and a 300-high view: 10*30 - 150 = 150. With i=1 the result is -90, so it
                    // uses 0.
                    double offset = (i + 1) * itemHeight - ChartScroller.ActualHeight / 2;
                    scrollOffset = offset < 0 ? 0 : offset;
                    ChartScroller.ScrollToVerticalOffset(scrollOffset);
                    ShowPage();
                    return;
                }
            }
            catch (Exception m)
            {
                errorLog.ExceptReport(m);
            }
        }

        private void ExecuteCommand(string itemName)
        {
            try
            {
                // The clicked item's name is matched against each buttonPlay menu item in turn,
                // using separate ifs.
                if (string.Equals(itemName, buttonPlay.mainPageItem.Name))
                {
                    if (AppSettings.IsRegistered)
                    {
                        MainPage page = new MainPage();
                        DialogHost host = new DialogHost();
                        host.Content = page;
                        host.Owner = this;
                        // ShowDialog blocks, so the code after each dialog runs only once it has
                        // closed.
                        host.ShowDialog();
                    }
                }
                if (string.Equals(itemName, buttonPlay.submissionItem.Name))
                {
                    SubmissionPanel panel = new SubmissionPanel();
                    DialogHost host = new DialogHost();
                    host.Content = panel;
                    host.Owner = this;
                    host.ShowDialog();
                }
                if (string.Equals(itemName, buttonPlay.activationItem.Name))
                {
                    errorLog.Check(AppSettings.ActivationKey);
                }
                if (string.Equals(itemName, buttonPlay.navigationItem.Name))
                {
                    NavigationPanel navigation = new NavigationPanel();
                    DialogHost host = new DialogHost();
                    host.Content = navigation;
                    host.Owner = this;
                    host.ShowDialog();
                    // After the navigation panel closes, IsLoaded reloads the shortcut keys so new
                    // bindings apply at once. IsActive, together with cacheEnabled, flips compact
                    // mode, and commandBindings.Refresh applies the change.
                    if (navigation.IsLoaded)
                    {
                        LoadPageFields();
                    }
                    if (navigation.IsActive && cacheEnabled)
                    {
                        AppSettings.IsCompact = !AppSettings.IsCompact;
                        commandBindings.Refresh(null, null);
                    }
                }
                if (string.Equals(itemName, buttonPlay.aboutItem.Name))
                {
                    about_Click(null, null);
                }
                if (string.Equals(itemName, buttonPlay.helpItem.Name))
                {
                    HelpDialog help = new HelpDialog();
                    help.Owner = this;
                    help.ShowDialog();
                }
            }
            catch (Exception m)
            {
                errorLog.ExceptReport(m);
            }
        }

        private void weburl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Starts the program named by the embedded string with the site address as its
            // argument. Dispose releases only the Process object; the started program keeps
            // running.
            Process process = new Process();
            process.StartInfo.FileName = EmbeddedStrings.ReadEmbeddedString(3337);
            process.StartInfo.Arguments = AppSettings.WebUrl;
            process.Start();
            process.Dispose();
        }

        /// <summary>
        /// The second link opens the address it shows, the way weburl_MouseLeftButtonDown opens
        /// the site.
        /// </summary>
        private void weburl2_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Process process = new Process();
                process.StartInfo.FileName = EmbeddedStrings.ReadEmbeddedString(3337);
                // Whatever text BottomText currently shows is passed as the argument.
                process.StartInfo.Arguments = BottomText.Text;
                process.Start();
                process.Dispose();
            }
            catch (Exception m)
            {
                errorLog.ExceptReport(m);
            }
        }

        /// <summary>
        /// The menu's about item names the program and its version, as the status line does.
        /// </summary>
        private void about_Click(object sender, RoutedEventArgs e)
        {
            // The message is AppSettings.AppName, an embedded string and AppSettings.Version,
            // joined in that order.
            errorLog.ShowMessage(AppSettings.AppName + EmbeddedStrings.ReadEmbeddedString(939) + AppSettings.Version);
        }

        private void txtreg_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        }


        #endregion
    }
}
