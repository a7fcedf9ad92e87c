/*
 * Edits equalizer settings with a preset combo box (selfa) whose items come from a SQLite query, a
 * panel (tsp) of FrequencySlider controls and an on/off checkbox (isUseeq). Window_Loaded reads
 * the stored state, fills the presets, hooks every slider's change event and then calls
 * isUseeq_Click and button2_Click to bring the UI into line. Each preset row keeps its slider
 * gains as one string: ffft writes it and initeq reads it back. Most changes end in
 * NotifyChangeSize, which raises sendeq. While code sets sliders itself, isSelecting is false so
 * the change handlers don't save.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Threading;
namespace App
{
    public partial class CmdDialog
    {
        /// <summary>
        /// The two lists run in parallel and in tsp child order: the first holds each slider's
        /// HzValue cast to int, the second its gain, which is 0 for every slider when the EQ is
        /// off.
        /// </summary>
        public delegate void EqChanged(List<int> pl, List<int> v,bool isUse);
        /// <summary>
        /// EQ修改事件
        /// </summary>
        public event EqChanged sendeq;
        public CmdDialog()
        {
            InitializeComponent();
        }
        private ActivationChecker uiHelper = new ActivationChecker();
        /// <summary>
        /// Used both in the preset WHERE clauses and as the column read from each row in
        /// Window_Loaded. Portable mode replaces it in Window_Loaded before those queries run.
        /// </summary>
        private string wx=EmbeddedStrings.ReadEmbeddedString(18003);
        /// <summary>
        /// Read by eqd. It is cleared while sliders are set in code, so those changes don't start a
        /// save for each slider.
        /// </summary>
        private bool isSelecting = true;
        private void selfa_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
             // With the EQ off, no preset is loaded. Listeners still get the zeroed gains.
             if (isUseeq.IsChecked== false)
             {
                 NotifyChangeSize();
                 return;
             }

            initeq(((ComboBoxItem)selfa.SelectedItem).Content.ToString());

            // Only the last three presets are editable: with 10 items, indices 7, 8 and 9 pass the
            // test "> 6".
            if (selfa.SelectedIndex > selfa.Items.Count - 4)
            {
                ABtn.Visibility = Visibility.Visible;
                tsp.IsEnabled = true;
            }
            else
            {
                ABtn.Visibility = Visibility.Hidden;
                tsp.IsEnabled = false;
            } 
           // Saves the selected index as part of the update text.
           SqliteHelper.Update(EmbeddedStrings.ReadEmbeddedString(16495), EmbeddedStrings.ReadEmbeddedString(16537) + selfa.SelectedIndex, EmbeddedStrings.ReadEmbeddedString(1241));

            NotifyChangeSize();
        }

        /// <summary>
        /// Turns each slider into its Hz value and gain, joined by the two embedded separators, and
        /// removes trailing '|' characters. It writes that string, the preset index and the
        /// checkbox state to the current preset's row, then notifies listeners.
        /// </summary>
        private void ffft()
        {
           
            string pls = "";
            int i = 0;
            while (i < tsp.Children.Count)
            {
                // The 'as' cast assumes every child of tsp is a FrequencySlider.
                FrequencySlider tt = tsp.Children[i] as FrequencySlider;
                pls +=tt.HzValue+EmbeddedStrings.ReadEmbeddedString(9832)+tt.NowValue + EmbeddedStrings.ReadEmbeddedString(8441);
                    i++;
            }
            pls = pls.TrimEnd('|');

            Dictionary<string, object> values = new Dictionary<string, object>();
            values.Add(EmbeddedStrings.ReadEmbeddedString(2048), pls);
            values.Add(EmbeddedStrings.ReadEmbeddedString(2021), selfa.SelectedIndex);
            values.Add(EmbeddedStrings.ReadEmbeddedString(1949), isUseeq.IsChecked.ToString());
            string name = ((ComboBoxItem)selfa.SelectedItem).Content.ToString();
            SqliteHelper.Update(EmbeddedStrings.ReadEmbeddedString(16495), values, EmbeddedStrings.ReadEmbeddedString(16519) + wx + EmbeddedStrings.ReadEmbeddedString(16532) + SqliteHelper.EscapeQuotes(name) + EmbeddedStrings.ReadEmbeddedString(1238));
            NotifyChangeSize();
        }

        private void isUseeq_Click(object sender, RoutedEventArgs e)
        {
            ueeq(isUseeq.IsChecked==true?true:false);
            SqliteHelper.Update(EmbeddedStrings.ReadEmbeddedString(16495), EmbeddedStrings.ReadEmbeddedString(16500) + isUseeq.IsChecked.ToString() + EmbeddedStrings.ReadEmbeddedString(1238), EmbeddedStrings.ReadEmbeddedString(1241));
            // Runs the selection logic again so the sliders reload and listeners hear the new
            // on/off state.
            selfa_SelectionChanged(null, null);
            if (isUseeq.IsChecked== true && selfa.SelectedIndex > selfa.Items.Count - 4)
            {
                ABtn.Visibility = Visibility.Visible;
            }
            else
            {
                ABtn.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// For each stored "Hz:gain" entry, sets the slider whose truncated HzValue matches as
        /// text. For example, "1000:6" sets the 1000 Hz slider to 6. Entries with no matching
        /// slider are skipped, and an empty result leaves every slider as it was.
        /// </summary>
        private void initeq(string kk)
        {
           
            isSelecting = false;
    
            string eq = SqliteHelper.QueryScalar(EmbeddedStrings.ReadEmbeddedString(16495), EmbeddedStrings.ReadEmbeddedString(16519) + wx + EmbeddedStrings.ReadEmbeddedString(16532) + SqliteHelper.EscapeQuotes(kk) + EmbeddedStrings.ReadEmbeddedString(1238), EmbeddedStrings.ReadEmbeddedString(2048));
            if(eq!="")
            {
                string[] eqs = eq.Split('|');
                foreach (string str in eqs)
                {
                    string[] aseq = str.Split(':');
                    int i = 0;
                    while( i < tsp.Children.Count)
                    {
                        FrequencySlider tt = tsp.Children[i] as FrequencySlider;
                        int bd = (int)tt.HzValue;
                        if(Convert.ToString(bd)==aseq[0])
                        {
                            // Convert.ToInt32 throws if the stored gain isn't an integer.
                            tt.NowValue=Convert.ToInt32(aseq[1]);
                        }
                        i++;
                    }
                }
            }

            isSelecting = true;
        }
        /// <summary>
        /// Sets every PlotCanvas child to isUse. It then turns three controls back on after the
        /// loop, so they stay usable even when the EQ is disabled.
        /// </summary>
        private void ueeq(bool isUse)
        {
            int i = 0;
            while (i < PlotCanvas.Children.Count)
            {
                PlotCanvas.Children[i].IsEnabled = isUse;
                i++;
            }
            isUseeq.IsEnabled = true;
            button2.IsEnabled = true;
            qachange.IsEnabled = true;
        }
        private void button1_Click(object sender, RoutedEventArgs e)
        {
             // Zeroing the sliders with saving off avoids one database write per slider. ffft then
             // saves the result once.
             isSelecting = false;
            int i = 0;
            while (i < tsp.Children.Count)
            {
                FrequencySlider at = tsp.Children[i] as FrequencySlider;
                at.NowValue = 0;
                i++;
      
            }
            ffft();
            isSelecting = true;
       
        }
        /// <summary>
        /// For example, with sliders at 60 Hz = 3 and 1000 Hz = -2, it sends [60, 1000], [3, -2]
        /// and true when the EQ is on, or [60, 1000], [0, 0] and false when it is off.
        /// </summary>
        public void NotifyChangeSize()
        {
            List<int> u=new List<int>();
            List<int> u2 = new List<int>();

            int i = 0;
            while (i < tsp.Children.Count)
            {
                FrequencySlider tt = tsp.Children[i] as FrequencySlider;
                if(isUseeq.IsChecked==true)
                {
                    u.Add((int)tt.HzValue);
                    u2.Add(tt.NowValue);
                }
                else
                {
                    u.Add((int)tt.HzValue);
                    u2.Add(0);
                }
               

                i++;
            }

        
            sendeq(u,u2,isUseeq.IsChecked==true?true:false);
        }
        public  void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Portable mode sets a different background, hides button2 and later switches wx.
            if (AppSettings.IsPortable)
            {
                this.Background = BitmapFactory.CreateBrush(EmbeddedStrings.ReadEmbeddedString(16566));
                    button2.Visibility = Visibility.Hidden;
                 
            }
           

            if (!AppSettings.IsPortable)
            {
                TextBox t =  qachange;
               string[] crgg = new string[] { EmbeddedStrings.ReadEmbeddedString(16585), Environment.NewLine, EmbeddedStrings.ReadEmbeddedString(16757), Environment.NewLine, EmbeddedStrings.ReadEmbeddedString(16991), Environment.NewLine, EmbeddedStrings.ReadEmbeddedString(17443), Environment.NewLine, EmbeddedStrings.ReadEmbeddedString(17665) };
                t.Text = string.Concat(crgg);
            }
            if (AppSettings.IsPortable)
            {
                // This must happen before the preset query below, because wx is part of it.
                wx = EmbeddedStrings.ReadEmbeddedString(17873);
            }

            // Parses the text that ffft stores from IsChecked.ToString().
            bool isuseeq = Convert.ToBoolean(SqliteHelper.QueryScalar(EmbeddedStrings.ReadEmbeddedString(16495), EmbeddedStrings.ReadEmbeddedString(1241), EmbeddedStrings.ReadEmbeddedString(1949)));

            int iv = 0;
            while (iv < tsp.Children.Count)
            {
                FrequencySlider tt = tsp.Children[iv] as FrequencySlider;
                // Each slider change goes through eqd, which decides whether to save.
                tt.slidervalueChanged += delegate
                {
                    eqd();
                };
                iv++;
            }

            // Setting IsChecked in code doesn't raise Click, so isUseeq_Click is called directly
            // below.
            isUseeq.IsChecked = isuseeq;
            string mm = EmbeddedStrings.ReadEmbeddedString(16127) + wx + EmbeddedStrings.ReadEmbeddedString(17888);
            DataTable dt = SqliteHelper.QueryDataSet(mm).Tables[0];
          
            // Rebuilds the preset list from the query rows, keeping their order, which the
            // last-three rule depends on.
            selfa.Items.Clear();
            Brush itemBrush = uiHelper.FindBrush(EmbeddedStrings.ReadEmbeddedString(17931));
            foreach (DataRow row in dt.Rows)
            {
                ComboBoxItem item = new ComboBoxItem();
                item.Foreground = itemBrush;
                item.Content = row[wx].ToString();
                selfa.Items.Add(item);
            }
            selfa.SelectedIndex = Convert.ToInt32(SqliteHelper.QueryScalar(EmbeddedStrings.ReadEmbeddedString(16495), EmbeddedStrings.ReadEmbeddedString(1241), EmbeddedStrings.ReadEmbeddedString(2021)));
            // Applies the enabled state, loads the selected preset and notifies listeners.
            isUseeq_Click(null, null);
            // Toggles qachange, so the dialog height after loading depends on qachange's starting
            // visibility.
            button2_Click(null, null);
        }
        void eqd()
        {
            // Saves only for the three editable presets, and only when the change came from the
            // user.
            if (selfa.SelectedIndex > selfa.Items.Count - 4 && isSelecting)
            {
                ffft();
            }
        }
        /// <summary>
        /// Shows or hides the qachange text box, resizing the dialog to 560 or 320. It then asks
        /// the parent DialogHost to refresh its skin for the new size.
        /// </summary>
        private void button2_Click(object sender, RoutedEventArgs e)    
        {
            if(qachange.Visibility==Visibility.Hidden)
            {
                qachange.Visibility = Visibility.Visible;
                this.Height = 560;
            }
            else
            {
                qachange.Visibility = Visibility.Hidden;
                this.Height = 320;
            }
            DialogHost tt = uiHelper.GetParentObject(this) as DialogHost;
           tt.UpdateSkin();
        }
        private void button3_Click(object sender, RoutedEventArgs e)
        {
            // Saves the current slider gains to the selected preset.
            ffft();
        }
    }
}
