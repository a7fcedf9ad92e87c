/*
 * Lets the user add songs to a list by picking files, one folder, a folder tree or a typed entry,
 * and then raises FileAdded with a type and the collected paths. A click on an option panel runs
 * sp_MouseLeftButtonDown, which reads the panel's tag, calls AddMusicToMyList for the add options
 * and then invokes FileAdded with the shared addedlist. AddMusicToMyList refills addedlist,
 * inserts each path through Logger.InsertIntoMyList under listNumber and listId, and shows a
 * ProgressWindow that can stop the loop. Show and Hide fade the whole control, while the hover
 * handlers recolour and scale single panels. UserControl_Loaded must run before any click or
 * hover, because it sets the brushes and tags those handlers use.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Data.SQLite;
using System.Data.OleDb;
using System.IO;
using System.Web;
using System.Windows.Controls.Primitives;
using System.Media;
using System.Collections;
using System.Windows.Threading;
using System.IO.Compression;
using ICSharpCode;

namespace App
{
    /// <summary>
    /// MusicOpenControl.xaml 的交互逻辑
    /// </summary>
    public partial class FileSelectionView : UserControl
    {
        public FileSelectionView()
        {
            InitializeComponent();
        }
        /// <summary>
        /// These brushes stay null until UserControl_Loaded builds them.
        /// </summary>
        Brush NormalBrush;
        Brush HoverBrush;
        Brush greenb3;

        /// <summary>
        /// The list key passed to every InsertIntoMyList call and appended to the count query. It
        /// starts as an empty string and is set through Listid.
        /// </summary>
        string listId="";

        int listNumber;

        public string Listid
        {
            get { return listId ; }
            set { listId  = value; }
        }

        /// <summary>
        /// The handler receives this control's own addedlist instance, not a copy, so later clears
        /// and refills of that list show through it.
        /// </summary>
        public delegate void FileAddedHandler(string type,ArrayList addedlist);

        public event FileAddedHandler FileAdded;

        ActivationChecker Logger = new ActivationChecker();
        Animator animator = new Animator();
        DropShadowEffect shadowEffect = new DropShadowEffect();
        /// <summary>
        /// Shared result list: AddMusicToMyList clears and refills it, and AddFilesRecursive only
        /// appends to it.
        /// </summary>
        ArrayList addedlist = new ArrayList();
        /// <summary>
        /// True while a hover grow animation runs, so another MouseEnter does not start a second
        /// one. Both showexit and MouseLeave clear it.
        /// </summary>
        bool isHoverSuppressed = false;

        public IntPtr WindowHandle = new IntPtr(0);

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            NormalBrush =(Brush) (new BrushConverter()).ConvertFrom(Const.rectangle1Stroke);
            HoverBrush = (Brush)(new BrushConverter()).ConvertFrom(Logger.GetColor(Const.Pagelogofill).ToString());
            greenb3 = (Brush)(new BrushConverter()).ConvertFrom(Const.path34377Stroke);

            // The tags sp_MouseLeftButtonDown splits on '_': part 1 the type, part 2 the option
            // (0 files, 1 one folder, 2 a folder tree, 3 a typed entry). Options 7 to 9 carry
            // ProcessCommand's rename, delete and clear commands as their type. A background and
            // a height let the empty panels take the click.
            StackPanel[] options = { optionPanel3, optionPanel4, optionPanel5, optionPanel6, optionPanel7, optionPanel8, optionPanel9 };
            // These three commands become the tag types of panels 7 to 9, in order.
            string[] commands = { EmbeddedStrings.ReadEmbeddedString(2906), EmbeddedStrings.ReadEmbeddedString(2959), EmbeddedStrings.ReadEmbeddedString(3162) };
            for (int i = 0; i < options.Length; i++)
            {
                // Worked example: at i = 2, optionPanel5 gets the tag "optionPanel5_" +
                // label_addmylist_radio + "_2", which selects the folder-tree add. At i = 4,
                // optionPanel7 gets "optionPanel7_" + commands[0].
                options[i].Tag = i < 4 ? string.Join("_", options[i].Name, Const.label_addmylist_radio, i) : options[i].Name + "_" + commands[i - 4];
                options[i].Background = NormalBrush;
                options[i].MinHeight = 30;
            }

            this.Effect = shadowEffect;
        }

        public void Show()
        {
            // The control is made visible before the fade starts, so the fade-in can be seen.
            this.Visibility = Visibility.Visible;

            double width = this.ActualWidth;
            double height = this.ActualHeight;
            animator.FadeIn(this, this, 200,new Point(0,0));
        }

        public void Hide()
        {
            // Removing the handler before adding it keeps exactly one subscription across repeated
            // Hide calls.
            animator.FadeOutCompleted -= sh_repeatopacityanimation_WithEvents_TaskCompleted;
            animator.FadeOutCompleted += sh_repeatopacityanimation_WithEvents_TaskCompleted;
            animator.FadeOut(this, this, 200, new Point(0, 0), 1, 0);
        }

        void sh_repeatopacityanimation_WithEvents_TaskCompleted()
        {
            // The control is hidden only after the fade-out completes. Hidden, unlike Collapsed,
            // keeps its layout space.
            this.Visibility = Visibility.Hidden;
        }

        private void sp_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            StackPanel sp = sender as StackPanel;

            string spid = Function.get_str_fromUI(sp);

            string[] spids = spid.Split('_');

            // Part 1 is the type unless it names one of Const's types below.
            string type = spids[1];

            // This is a substring test, unlike the exact comparisons below, so any type part
            // containing label_addmylist_radio runs the add. Part 2 is then the option number.
            if (spids[1].Contains(Const.label_addmylist_radio))
            {
                AddMusicToMyList(Convert.ToInt32(spids[2]));
            }
            if (string.Equals(spids[1], Const.label_add_radio))
            {
                type = Const.label_add_radio;
            }
            if (string.Equals(spids[1], Const.radio_add_paly))
            {
                type = Const.label_addplayer_radio;
            }
            if (string.Equals(spids[1], Const.label_addmylist_radio))
            {
                type = Const.label_addmylist_radio;
            }

            // FileAdded is raised after the add finishes, and also after a cancelled dialog or the
            // size-limit return, when addedlist is empty. For the command panels 7 to 9, addedlist
            // is not cleared and still holds the previous add's paths.
            FileAdded.Invoke(type, addedlist);
        }

        private void AddMusicToMyList(int number)
        {
            addedlist.Clear();

            // The count check runs only when NeedsUpdate returns false. At 10 or more entries,
            // nothing is added.
            if (!Logger.NeedsUpdate())
            {
                if (Convert.ToInt32(SqliteHelper.QueryScalar(Const.music_mylist_default, Const.music_mylist_music_id + Listid, Const.music_mylist_count)) >= 10)
                {
                    // The warning is queued on the dispatcher rather than shown inline, and the
                    // method returns at once with addedlist already cleared.
                    Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(warnfornormal));
                    return;
                }
            }

            if (number == 0)
            {
                System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
                // The filter joins SupportedExtensions as shown text with a pattern form, in which
                // extension_split is replaced by extension_pattern_split.
                openFileDialog.Filter = Const.file_dialog_music + AppSettings.SupportedExtensions + Const.file_dialog_music_pattern + AppSettings.SupportedExtensions.Replace(Const.extension_split, Const.extension_pattern_split) + Const.file_dialog_music_end;
                openFileDialog.Multiselect = true;
                if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    ProgressWindow ms = new ProgressWindow();
                    ms.Owner = Logger.GetParentWindow(this);
                    ms.adjustWindow();
                    // Centres the progress window using MainWindow's values. For example, with
                    // BassLevelLeft 100, TrebleLevelLeft 800 and a width of 400, Left = 100 + (800
                    // - 400) / 2 = 300.
                    ms.Left = MainWindow.BassLevelLeft + (MainWindow.TrebleLevelLeft - ms.Width) / 2;//窗口在父窗口内的位置调整
                    ms.Top = MainWindow.BassLevelRight + (MainWindow.TrebleLevelRight - ms.Height) / 2;

                    ms.txtblk_message.Text = "";

                    int tc = 0;
                    foreach (string filename in openFileDialog.FileNames)
                    {
                        // Once push is true, the loop stops. Files inserted before that point stay
                        // in the list and in addedlist.
                        if (ms.push)
                        {
                            break;
                        }

                        tc++;

                        addedlist.Add(filename);

                        Logger.InsertIntoMyList(filename, listNumber, listId);

                        ms.txtblk_message.Text = filename;
                        ms.pb.Maximum = openFileDialog.FileNames.Length;
                        ms.pb.Value = tc;
                    
                        MainApplication.PumpAtPriority();
                    }
                    ms.closedControl();
                }
            }
            if (number == 1 || number==2)
            {
                System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog();
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // The path ends in a separator because file and subfolder names are appended
                    // straight onto the folder text.
                    string path = dialog.SelectedPath + Const.folder_separator;

                    // Option 2 walks the whole tree, while option 1 reads only the top folder's
                    // files.
                    if (number == 2)
                    {
                        AddFilesRecursive(path);
                    }
                    else {
                        DirectoryInfo TheFolder = new DirectoryInfo(path);
                        foreach (FileInfo NextFile in TheFolder.GetFiles(Const.file_search_pattern))
                        {
                            // A file qualifies when its extension, dot included, occurs anywhere
                            // in the SupportedExtensions text.
                            if (AppSettings.SupportedExtensions.Contains(NextFile.Extension))
                            {
                                addedlist.Add(TheFolder + NextFile.Name);
                            }
                        }
                    }

                    ProgressWindow ms = new ProgressWindow();
                    ms.Owner = Logger.GetParentWindow(this);
                    ms.adjustWindow();
                    ms.Left = MainWindow.BassLevelLeft + (MainWindow.TrebleLevelLeft - ms.Width) / 2;//窗口在父窗口内的位置调整
                    ms.Top = MainWindow.BassLevelRight + (MainWindow.TrebleLevelRight - ms.Height) / 2;

                    ms.txtblk_message.Text = "";

                    // The gathered paths are moved to a copy, so that if push stops the loop,
                    // addedlist ends up holding only the files actually inserted.
                    ArrayList files = (ArrayList)addedlist.Clone();
                    addedlist.Clear();

                    int tc = 0;
                    foreach (string filename in files)
                    {
                        tc++;

                        if (ms.push)
                        {
                            break;
                        }

                        addedlist.Add(filename);

                        Logger.InsertIntoMyList(filename, listNumber, listId);

                        ms.txtblk_message.Text = filename;
                        ms.pb.Maximum = files.Count;
                        ms.pb.Value = tc;

                        MainApplication.PumpAtPriority();
                    }
                    ms.closedControl();
                }
            }
            
            if (number == 3)
            {
                PlaylistInputControl input = new PlaylistInputControl();
                // Adds the typed entry as a single song.
                input.IsNewPlaylist = false;
                DialogHost wndProgress = new DialogHost();
                wndProgress.Content = input;
                wndProgress.Owner = Logger.GetParentWindow(this);
                wndProgress.ShowDialog();
                // An empty path means no entry was given. IsNewPlaylist is false, so the path comes
                // back as typed, with no playlist-name check, and at most one song is added.
                if (input.InputText != "")
                {
                    addedlist.Clear();
                    Logger.InsertIntoMyList(input.InputText, listNumber, listId);
                    addedlist.Add(input.InputText);
                }
            }
        }

        /// <summary>
        /// Works depth-first: each subfolder's files are appended before the current folder's own
        /// files. Nothing is cleared here, so callers must clear addedlist first.
        /// </summary>
        public void AddFilesRecursive(string path)
        {
            DirectoryInfo TheFolder = new DirectoryInfo(path);
            // One try covers both loops. An error while listing a folder shows its message and
            // skips that folder's own files. Errors inside a subfolder are caught in that
            // subfolder's own call, so the sibling folders still run.
            try
            {
                foreach (DirectoryInfo NextFolder in TheFolder.GetDirectories())
                {
                    AddFilesRecursive(TheFolder + NextFolder.Name + Const.folder_separator);
                }
                foreach (FileInfo NextFile in TheFolder.GetFiles(Const.file_search_pattern))
                {
                    if (AppSettings.SupportedExtensions.Contains(NextFile.Extension))
                    {
                        addedlist.Add(TheFolder + NextFile.Name);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void warnfornormal()
        {
            // Runs on the dispatcher after the size check finds a full list.
            Logger.ShowInfo(Const.warnMaxsize);
        }

        private void sp_MouseEnter(object sender, MouseEventArgs e)
        {
            animator.FadeInCompleted -= sh_repeatopacityanimation_WithEvents_TaskCompleted;
            StackPanel sp = sender as StackPanel;
            // The hover colour is set on every enter, even while a grow animation suppresses a new
            // scale.
            sp.Background = HoverBrush;
            if (!isHoverSuppressed)
            {
                isHoverSuppressed = true;
                // Scales the panel from 1 to 1.1 about its centre, at point (0.5, 0.5).
                animator.FadeIn(sp, this, 200, new Point(0.5, 0.5), 1, 1.1);
                animator.FadeInCompleted -= showexit;
                // Removing before adding keeps showexit hooked once, so the flag clears once per
                // completed grow.
                animator.FadeInCompleted += showexit;
            }
        }

        private void sp_MouseLeave(object sender, MouseEventArgs e)
        {
            animator.FadeInCompleted -= sh_repeatopacityanimation_WithEvents_TaskCompleted;
            StackPanel sp = sender as StackPanel;
            // On leave, the background becomes white rather than NormalBrush.
            sp.Background = Brushes.White;
            animator.FadeIn
              (sp, this, 200, new Point(0.5, 0.5), 1.1, 1);
            // Clearing the flag here lets the next enter grow again, even before showexit has
            // fired.
            isHoverSuppressed = false;
        }

        private void showexit()
        {
            // Called when a hover fade-in completes, so a later MouseEnter can start a new grow.
            isHoverSuppressed = false;
        }
    }
}
