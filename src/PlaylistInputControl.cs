/*
 * Asks for a playlist name in a dialog, in a mode the caller picks through IsNewPlaylist before
 * the control loads. In new-playlist mode, the click handler checks the trimmed name with a
 * database query. On a positive result it keeps the dialog open; otherwise it stores the name in
 * PlaylistName. The other mode stores the trimmed text in InputText. The caller reads the matching
 * property once the dialog closes.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace App
{
    public partial class PlaylistInputControl : UserControl
    {
        private ActivationChecker Logger = new ActivationChecker();

        public PlaylistInputControl()
        {
            this.InitializeComponent();
        }

        public string PlaylistName { get; set; } = "";

        public int Count { get; set; }

        public string OriginalName { get; set; } = "";

        public bool IsNewPlaylist { get; set; } = true;

        public string InputText { get; set; } = "";

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (AppSettings.IsThemed)
            {
                Holder0302.Invoke(this, BitmapFactory.Resolve(EmbeddedStrings.ReadEmbeddedString(14749)));
            }

            if (this.IsNewPlaylist)
            {
                // Playlist mode prefills a default name ending in Count. The text is then fully
                // selected so typing replaces it.
                this.inputBox.Text = EmbeddedStrings.ReadEmbeddedString(1279) + this.Count.ToString();
            }
            else
            {
                this.inputBox.Text = this.OriginalName;
            }

            this.inputBox.Focus();
            this.inputBox.Select(0, this.inputBox.Text.Length);
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            if (this.IsNewPlaylist)
            {
                // Only spaces are trimmed, so tabs and line breaks stay, and an all-space entry
                // becomes empty and is still checked.
                string v = this.inputBox.Text.Trim(' ');
                // Doubling each single quote keeps the name inside its SQL string literal when it
                // is spliced into the query text.
                int vint = StaticHolder99.Invoke(SqliteHelper.QueryScalar(EmbeddedStrings.ReadEmbeddedString(1279), EmbeddedStrings.ReadEmbeddedString(2811) + v.Replace("'", "''") + EmbeddedStrings.ReadEmbeddedString(1238), EmbeddedStrings.ReadEmbeddedString(2736)));
                if (vint > 0)
                {
                    // Returning before the close leaves the dialog open so the user can change the
                    // name.
                    this.Logger.ShowMessage(BitmapFactory.Resolve(EmbeddedStrings.ReadEmbeddedString(14768)) + v);
                    return;
                }
                else
                {
                    this.PlaylistName = v;
                }
            }
            else
            {
                this.InputText = this.inputBox.Text.Trim(' ');
            }

            ((DialogHost)this.Logger.GetParentWindow(this)).CloseDialog();
        }
    }
}
