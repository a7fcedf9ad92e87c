using System.IO;

namespace App
{
    /// <summary>
    /// The fixed strings of FileSelectionView: colours, the tag parts and event types of its
    /// options, the song-count lookup, the file dialog filter and the folder scan.
    /// </summary>
    public static class Const
    {
        // Colours, as BrushConverter and ActivationChecker.GetColor read them.
        public const string rectangle1Stroke = "#FFFFFFFF";
        public const string Pagelogofill = "#FFE5F1FB";
        public const string path34377Stroke = "#FF008000";

        /// <summary>
        /// The type that carries the songs just added: MainWindow.ProcessCommand adds the files it
        /// gets with this command to the open list. The same text marks the option's tag.
        /// </summary>
        public static string label_addmylist_radio
        {
            get { return EmbeddedStrings.ReadEmbeddedString(1378); }
        }

        // The other tag parts and types match hidden strings that no file shows, so they stay
        // null: comparisons with them are false and ProcessCommand ignores the type.
        public static readonly string label_add_radio = null;
        public static readonly string label_addplayer_radio = null;
        public static readonly string radio_add_paly = null;

        // SqliteHelper.QueryScalar(table, where, column) counting the songs of one list: the
        // same table, list clause and count column as MainWindow's playlist counts (LoadResults).
        public static string music_mylist_default
        {
            get { return EmbeddedStrings.ReadEmbeddedString(2680); }
        }
        public static string music_mylist_music_id
        {
            get { return EmbeddedStrings.ReadEmbeddedString(2709); }
        }
        public static string music_mylist_count
        {
            get { return EmbeddedStrings.ReadEmbeddedString(2736); }
        }

        // The open-file filter: "音乐文件(.mp3,.wma)|*.mp3;*.wma" from the list ".mp3,.wma".
        public const string file_dialog_music = "音乐文件(";
        public const string file_dialog_music_pattern = ")|*";
        public const string extension_split = ",";
        public const string extension_pattern_split = ";*";
        public const string file_dialog_music_end = "";

        public static readonly string folder_separator = Path.DirectorySeparatorChar.ToString();
        public const string file_search_pattern = "*.*";

        public const string warnMaxsize = "每个列表最多只能添加10首歌曲。";
    }
}
