/*
 * Shows and edits the nine keyboard shortcuts stored in the KeyboardShortcuts row where local=0.
 * On load, that row's columns fill the text boxes, and each box's Tag keeps its value from the
 * last load or reset. A key-up in a box replaces its text with the key's name unless another box
 * already holds that name, in which case the Tag value returns. Saving writes the boxes back to
 * the same row, sets IsExported and marks the host dialog's NavigationPanel as loaded.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
namespace App
{
    public partial class KeyBindingsPage : UserControl
    {
        public bool IsExported;
        private ActivationChecker checker = new ActivationChecker();
        public KeyBindingsPage()
        {
            InitializeComponent();
        }
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            LoadKeys();
        }
        private void LoadKeys()
        {
            var query = "Select * FROM KeyboardShortcuts where local=0";
            var table = SqliteHelper.QueryDataSet(query).Tables[0];
            // Reads only the first matching row, so the query must return at least one row.
            var m = table.Rows[0];
            F5Input.Text = m["FindInFiles"].ToString();
            LeftInput.Text = m["Left"].ToString();
            RightInput.Text = m["Right"].ToString();
            MInput.Text = m["Mute"].ToString();
            UpInput.Text = m["Up"].ToString();
            DownInput.Text = m["Down"].ToString();
            HInput.Text = m["Like"].ToString();
            SInput.Text = m["Stop"].ToString();
            FInput.Text = m["Search"].ToString();
            // Snapshots the loaded values into the Tags, which searchkey_KeyUp restores on a
            // clash.
            RefreshKeys();
        }
        private void button3_Click(object sender, RoutedEventArgs e)
        {
            var dt = new Dictionary<string, object>();
            dt.Add("FindInFiles", F5Input.Text);
            dt.Add("Left", LeftInput.Text);
            dt.Add("Right", RightInput.Text);
            dt.Add("Mute", MInput.Text);
            dt.Add("Up", UpInput.Text);
            dt.Add("Down", DownInput.Text);
            dt.Add("Like", HInput.Text);
            dt.Add("Stop", SInput.Text);
            dt.Add("Search", FInput.Text);
            // These column names match the ones LoadKeys reads, so a save followed by a load
            // returns the same nine values.
            SqliteHelper.Update("KeyboardShortcuts", dt, "where local=0");
            IsExported = true;
            // Finds the dialog that hosts this page through the checker and flags its
            // NavigationPanel content as loaded.
            var v = checker.FindDialogHost(this) as DialogHost;

            var d = v.Content as NavigationPanel;
            d.IsLoaded = true;
        }
        private void RefreshKeys()
        {
            // Compares the exact runtime type, so only direct children that are plain TextBox
            // controls get a Tag; subclasses are skipped.
            for (int i = 0; i < BindingsCanvas.Children.Count; i++)
            {
                if (BindingsCanvas.Children[i].GetType() == typeof(TextBox))
                {
                    var tbsearch = BindingsCanvas.Children[i] as TextBox;
                    tbsearch.Tag = tbsearch.Text;
                }
            }
        }
        private void searchkey_KeyDown(object sender, KeyEventArgs e)
        {
        }
        private void searchkey_KeyUp(object sender, KeyEventArgs e)
        {
            var txt = sender as TextBox;
            var found = 0;
            for (int i = 0; i < BindingsCanvas.Children.Count; i++)
            {
                if (BindingsCanvas.Children[i].GetType() == typeof(TextBox))
                {
                    var tbsearch = BindingsCanvas.Children[i] as TextBox;
                    // Case-insensitive match on the key name. For example, pressing M gives "M",
                    // and another box holding "m" counts as a clash. The box being typed in is
                    // excluded, so pressing its own current key again is accepted.
                    if (e.Key.ToString().ToLower() == tbsearch.Text.ToLower())
                    {
                        if (tbsearch != txt)
                        {
                            found = found + 1;
                        }
                    }
                }
            }
            if (found > 0)
            {
                // Tag changes only in RefreshKeys, so this restores the value from the last load
                // or reset, not the previous keystroke.
                txt.Text = txt.Tag.ToString();
            }
            else
            {
                txt.Text = e.Key.ToString();
            }
        }


        private void button4_Click(object sender, RoutedEventArgs e)
        {
            // The fixed defaults are applied only when this call returns true.
            if (checker.InitializeHotkeyHook(BitmapFactory.Create("Keyboard hook")))
            {
                F5Input.Text = Key.F5.ToString();
                LeftInput.Text = Key.Left.ToString();
                RightInput.Text = Key.Right.ToString();
                MInput.Text = Key.M.ToString();
                UpInput.Text = Key.Up.ToString();
                DownInput.Text = Key.Down.ToString();
                HInput.Text = Key.H.ToString();
                SInput.Text = Key.S.ToString();
                FInput.Text = Key.F.ToString();
                RefreshKeys();
            }
        }
    }
}
