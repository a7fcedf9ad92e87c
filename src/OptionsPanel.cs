/*
 * Loads three menu flags from the Options table into checkboxes and, on save, writes them back.
 * The save also updates the menu-enabled setting, marks the host's navigation panel active and
 * plays an edit visual in the host window.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using System.Windows.Media.Animation;
using Transitionals;
using Transitionals.Controls;
using Transitionals.Transitions;
using System.Data;
namespace App {
	/// <summary>
	/// Interaction logic for OptionsPanel.xaml
	/// </summary> 
	public partial class OptionsPanel : UserControl {
		
		private ActivationChecker Logger = new ActivationChecker();
		public OptionsPanel() {
			this. InitializeComponent();
		}
		
		private void UserControl_Loaded(object sender, RoutedEventArgs e) {
			this. LoadOptions();
		}
		
		private void LoadOptions() {
			// Reads Tables[0].Rows[0], so at least one matching row must exist or the indexing
			// throws.
			System.Data.DataTable tDataTable = SqliteHelper.QueryDataSet("SELECT * FROM Options WHERE _key=='Options.Menu.Enable'").Tables[0];
			DataRow tDataRow = tDataTable.Rows[0];
			
			OptionOneBox.IsChecked = Convert.ToBoolean(tDataRow["Options.Menu.Enable"]);
			OptionTwoBox.IsChecked = Convert.ToBoolean(tDataRow["Options.Menu.Enable.IsStaysOnTop"]);
			OptionThreeBox.IsChecked = Convert.ToBoolean(tDataRow["Options.Menu.Enable.Covers"]);//Options.Menu.Enable.Covers
			
			// In menu mode, the enable-menu option and its detail text are hidden; the other two
			// stay editable.
			if(AppSettings.IsMenuMode) {
				OptionOneBox.Visibility = Visibility.Hidden;
				DetailText.Visibility = Visibility.Hidden;
			}
		}
		
		private void button3_Click(object sender, RoutedEventArgs e) {
			
			Dictionary<string,object> dict = new Dictionary<string, object>();
			// IsChecked is a bool?, so ToString yields "True" or "False", or an empty string when
			// the box is indeterminate.
			dict["Options.Menu.Enable"]=OptionOneBox.IsChecked.ToString();
			dict["Options.Menu.Enable.IsStaysOnTop"]=OptionTwoBox.IsChecked.ToString();
			dict["Options.Menu.Enable.Covers"]=OptionThreeBox.IsChecked.ToString();
			
			SqliteHelper.Update("DB2/Options.xml",dict,"Options");
			
			bool? enablemenu_toggle_TMP = OptionOneBox.IsChecked;
			// MenuEnabled is true only when the box is exactly true; a null state yields false.
			AppSettings.MenuEnabled = ((bool)((enablemenu_toggle_TMP) == true) && (bool)((enablemenu_toggle_TMP) != false));
			
			// Assumes the host window is a DialogHost whose listPlaylist is a NavigationPanel;
			// otherwise the casts give null and the next line throws.
			DialogHost tPlaylist = Logger.GetHostWindow((UserControl)this) as DialogHost;
			NavigationPanel pp = tPlaylist.listPlaylist as NavigationPanel;
			pp.IsActive = true;
			Logger.PlayVisual(BitmapFactory.ResolvePath(@"Playlists/VisualsDir/MusicVideo/Options.Edit.xaml"),0,Logger.GetHostWindow((UserControl)this));
		}
	}
}
