/*
 * Holds the state of the main player window, with theme brushes, BASS stream handles, a DataSet
 * with the current row index, index lists for played, queued and history entries, page text fields
 * and static level values. The constructor first passes the window to a helper, then applies two
 * stored settings to the MiddleText and BottomText elements. Setting InputFile stores the path and
 * calls LoadPageData only when a check against the empty string passes and animateEnabled is set.
 */
#pragma warning disable 1591

namespace App {
    using Transitionals;
    using Transitionals.Transitions;
    using TagLib;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SQLite;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Media;
    using System.Windows.Resources;
    using System.Windows.Shapes;
    using System.Windows.Threading;
    using System.Timers;
    using Un4seen.Bass;
    using Un4seen.Bass.Misc;
    using System.Web;
    using Un4seen.Bass.AddOn.Fx;

    using System.Xml.Serialization;
    using ICSharpCode.SharpZipLib.Zip;
    using System.Windows.Forms;

    public partial class MainWindow : Window {
        /// <summary>
        /// 74 is the Win32 WM_COPYDATA message number (0x4A), which one process uses to pass a
        /// block of data to another process's window.
        /// </summary>
        public const int CopyDataMessage = 74;

        /// <summary>
        /// The user32 ChangeWindowMessageFilter call adds a message to, or removes it from, the
        /// filter that controls which messages lower-privilege processes may send to this process;
        /// it returns false when it fails.
        /// </summary>
        [DllImport("user32", EntryPoint = "ChangeWindowMessageFilter")]
        public static extern bool ChangeWindowMessageFilter(uint message, int flags);

        private Brush brushBackground;
        private Brush brushAccent;
        private Brush brushAccentDark;
        private Brush brushPlayedTrack;
        private Brush brushHover;
        private Brush brushTimeline;
        private Brush brushMarker;
        private Brush brushText;
        private Brush brushSeek;
        private Brush brushIdle;
        private ImageBrush imageBrushBackdrop;
        private PlaylistView pageItems;
        private PlaylistView currentSegment;
        /// <summary>
        /// BASS identifies playing channels by these integer handles rather than by objects.
        /// </summary>
        private int streamHandle;
        private int auxStreamHandle;
        /// <summary>
        /// Native code can keep calling a delegate that was handed to it, so the delegate must stay
        /// referenced in managed code for that whole time, as a field like this allows.
        /// </summary>
        private DOWNLOADPROC downloadProc;
        public static ImageSource DefaultCoverImage;
        private bool cacheEnabled;
        public bool IsPlaying;
        private bool isAnimating;
        private bool isMuted;
        public bool IsLocked;
        private int ownerHandle;
        private bool isLocalSource;
        private bool hasGroups;
        private int tickCounter;
        private double initialWidth;
        private double initialHeight;
        private double initialLeft;
        private double initialTop;
        private Brush brushCanvas;
        private CarouselControl2 card;
        private bool isEdgeSnapped;
        private PlaytypeSelector previousTarget;
        private PlaytypeMenuControl tip;
        private bool isPositioned;
        private bool isAnimating2;
        private ImageSource imagePlay;
        private ImageSource imagePause;
        private int baseIndex;
        private int lastIndex;
        private bool animateEnabled;
        private double scrollOffset;
        private bool isDragging;
        private ResizeAdorner templateHost;
        private bool isUpdateSuspended;
        public NotifyIcon TrayIcon;
        private int entryCount;
        private bool isHoverSuppressed;
        private FileSelectionView pageLoader;
        private bool contentLoaded;
        private bool hasStarted;

        private ActivationChecker errorLog = new ActivationChecker();
        System.Timers.Timer autoAdvanceTimer = new System.Timers.Timer();
        private string activeTargetName = "";
        private string currentFileName = "";
        private string currentTitle = "";
        private string currentAlbum = "";
        private string currentPath = "";
        private string authorName = "";
        private string currentGenre = "";
        private DataSet dataSet = new DataSet();
        /// <summary>
        /// Both indexes start at -1, which lies outside the range of any table row, so no row
        /// counts as selected before a track is chosen.
        /// </summary>
        private int currentIndex = -1;
        private int fallbackIndex = -1;
        private string tableName = "";
        private string columnName = "";
        /// <summary>
        /// The window begins in the Starting mode until other code switches it.
        /// </summary>
        private DisplayMode displayMode = DisplayMode.Starting;
        Random random = new Random();
        private IntPtr outputHandle = SingletonHolder146.Invoke(0);
        /// <summary>
        /// Rows are tracked by their integer index in the DataSet, not by row objects.
        /// </summary>
        System.Collections.Generic.List<int> playedIndices = new System.Collections.Generic.List<int>();
        System.Collections.Generic.List<int> queueIndices = new System.Collections.Generic.List<int>();
        /// <summary>
        /// This struct holds the settings for a DirectX 8 parametric equalizer band that BASS can
        /// apply to a channel.
        /// </summary>
        private BASS_DX8_PARAMEQ equalizer = new BASS_DX8_PARAMEQ();
        System.Collections.Generic.List<int> historyIndices = new System.Collections.Generic.List<int>();

        Visuals visualizer = new Visuals();

        private ChildWindow commandBindings = new ChildWindow();
        private Animator animator = new Animator();
        /// <summary>
        /// Both values are 30: one is an item height in device-independent units, the other a count
        /// of pages.
        /// </summary>
        double itemHeight = 30;
        int maxPages = 30;
        private bool isHidden = true;
        /// <summary>
        /// Both strings are read from an embedded resource by numeric id when the window is built.
        /// </summary>
        private string lastValue = EmbeddedStrings.ReadEmbeddedString(2392);
        private string pageName = EmbeddedStrings.ReadEmbeddedString(5369);
        private string pageTitle = "";
        private string pageSubtitle = "";
        private string pageBody = "";
        private string pageNote = "";
        private string pageSource = "";
        private string pageLink = "";
        private string pageCaption = "";
        private string pageStatus = "";
        private string pageFooter = "";
        private DateTime lastUpdate = ServiceHolder041.Invoke();
        private string inputFile = "";
        /// <summary>
        /// In relative coordinates, where 0 to 1 spans the element, this point is the horizontal
        /// middle of the top edge.
        /// </summary>
        private Point gradientOrigin = new Point(.5, 0);
        private string pageTitle2 = "";
        /// <summary>
        /// Shuffle is on by default.
        /// </summary>
        private bool isShuffleEnabled = true;

        #region --- constructor ---

        /// <summary>
        /// The helper call comes first because MiddleText and BottomText must already exist before
        /// the stored settings are applied to them.
        /// </summary>
        public MainWindow() {
            ServiceHolder135.Invoke(this);
            Holder086.Invoke(MiddleText, AppSettings.MiddleTextSetting);
            Holder086.Invoke(BottomText, AppSettings.BottomTextSetting);
        }
        #endregion --- constructor ---

        /// <summary>
        /// These levels are static, so every window shares them, and they read zero until something
        /// assigns them.
        /// </summary>
        public static double BassLevelLeft = 0;
        public static double BassLevelRight = 0;
        public static double TrebleLevelLeft = 0;
        public static double TrebleLevelRight = 0;

        public string InputFile
        {
            get { return inputFile; }
            set
            {
                inputFile = value;
                // The value is stored even when the check fails, so a later read returns the new
                // path whether or not page data was reloaded.
                if (InstanceHolder068.Invoke(inputFile, "") && animateEnabled)
                {
                    LoadPageData();
                }
            }
        }
    }
}
