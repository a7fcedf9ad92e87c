using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Windows;

namespace App
{
    /// <summary>
    /// The track details window. With ShowDetails it shows a track's cover and tags read-only.
    /// Otherwise it edits the title and artist of the track whose path is in PathLabel: Save
    /// writes them to the track's row, which the list reloads afterwards, and into the file's
    /// tags unless the track is the one playing.
    /// </summary>
    public partial class LabelShape : Window
    {
        private ActivationChecker Logger = new ActivationChecker();

        public LabelShape()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the details read-only, with the cover.
        /// </summary>
        public bool ShowDetails { get; set; }

        /// <summary>
        /// The track is the one playing; the player holds its file open, so only its row is
        /// saved.
        /// </summary>
        public bool IsCurrentTarget { get; set; }

        /// <summary>
        /// The window's top-left corner on the screen. Without it the window opens centred on its
        /// owner.
        /// </summary>
        public Point StartLocation
        {
            get
            {
                return new Point(Left, Top);
            }
            set
            {
                WindowStartupLocation = WindowStartupLocation.Manual;
                Left = value.X;
                Top = value.Y;
            }
        }

        /// <summary>
        /// The size the window opens at; it then grows to the size of its content.
        /// </summary>
        public System.Windows.Size StartSize { get; set; } = System.Windows.Size.Empty;

        /// <summary>
        /// StartLocation, under the name DialogHost gives it.
        /// </summary>
        public Point Location
        {
            get
            {
                return StartLocation;
            }
            set
            {
                StartLocation = value;
            }
        }

        /// <summary>
        /// StartSize, under the name DialogHost gives it.
        /// </summary>
        public System.Windows.Size Size
        {
            get
            {
                return StartSize;
            }
            set
            {
                StartSize = value;
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (ShowDetails)
            {
                FileNameText.IsReadOnly = true;
                TitleText.IsReadOnly = true;
                AlbumText.IsReadOnly = true;
                TitleLabel.Visibility = Visibility.Collapsed;
                SaveButton.Visibility = Visibility.Collapsed;
            }
            else
            {
                PreviewImage.Visibility = Visibility.Collapsed;
                AlbumText.Visibility = Visibility.Collapsed;
                AuthorLabel.Visibility = Visibility.Collapsed;
                GenreLabel.Visibility = Visibility.Collapsed;
                try
                {
                    // The same row the list reloads after this window closes; the path is bound
                    // as a parameter.
                    DataTable table = new DataTable();
                    using (SQLiteDataAdapter adapter = new SQLiteDataAdapter("select * from " + EmbeddedStrings.ReadEmbeddedString(2680) + " where " + EmbeddedStrings.ReadEmbeddedString(2466) + "=@path", SqliteHelper.GetConnection()))
                    {
                        adapter.SelectCommand.Parameters.AddWithValue("path", PathLabel.Text);
                        adapter.Fill(table);
                    }
                    if (table.Rows.Count > 0)
                    {
                        FileNameText.Text = table.Rows[0][EmbeddedStrings.ReadEmbeddedString(2381)].ToString();
                        TitleText.Text = table.Rows[0][EmbeddedStrings.ReadEmbeddedString(2405)].ToString();
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogError(ex);
                }
            }
            DialogHost.GrowFrom(this, StartSize);
        }

        private void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Dictionary<string, object> values = new Dictionary<string, object>();
                values.Add("title", FileNameText.Text);
                values.Add("artist", TitleText.Text);
                values.Add("path", PathLabel.Text);
                SqliteHelper.ExecuteNonQuery("update " + EmbeddedStrings.ReadEmbeddedString(2680) + " set " + EmbeddedStrings.ReadEmbeddedString(2381) + "=@title," + EmbeddedStrings.ReadEmbeddedString(2405) + "=@artist where " + EmbeddedStrings.ReadEmbeddedString(2466) + "=@path", values);
                if (!IsCurrentTarget)
                {
                    using (TagLib.File file = TagLib.File.Create(PathLabel.Text))
                    {
                        file.Tag.Title = FileNameText.Text;
                        file.Tag.Performers = new string[] { TitleText.Text };
                        file.Save();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
            }
            Close();
        }
    }
}
