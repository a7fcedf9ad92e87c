/*
 * Hosts a settings screen: a list on the left chooses which page (options, key bindings or file
 * associations) is built and shown in a transition host, while mouse and focus handlers recolor
 * the list items with three brushes. The Loaded handler colors those brushes before it wires the
 * item handlers, so no handler runs with an uncolored brush. Each selection change creates a fresh
 * page, sizes it to the host and swaps it in, with or without an animated transition.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Media.Animation;
using Transitionals;
using Transitionals.Controls;
using Transitionals.Transitions;
using System.Windows.Input;
namespace App {
	/// <summary>
	/// Interaction logic for NavigationPanel.xaml
	/// </summary> 
	public partial class NavigationPanel : UserControl {
		public bool IsLoaded = false;
		public bool IsActive = false;
		
		private ActivationChecker Logger = new ActivationChecker();
		Animator animator = new Animator();
		private UserControl _currentGroups;
		
		SolidColorBrush BackgroundFocused = new SolidColorBrush();
		SolidColorBrush BackgroundFocusedAndSelected = new SolidColorBrush();
		SolidColorBrush BackgroundLostFocusedButSelected = new SolidColorBrush();
		/// <summary>
		/// Index of the item clicked last, or -1 before any click. It lets the next click return
		/// that item to the lost-focus-but-selected brush.
		/// </summary>
		int PreviousTabSelectedIndex = -1;
		public NavigationPanel() {
			this. InitializeComponent();
		}
		
		private void UserControl_Loaded(object sender, RoutedEventArgs e) {
			if(AppSettings.IsMenuMode) {
				// The intro visual plays only in menu mode. The brushes below are colored either
				// way.
				LoadVisual(BitmapFactory.ResolvePath("INTRO"));
			}
			BackgroundFocused.Color = OptionsTelriVex.MENU_SPECIALCOLOR_PLAYLIST_HOVER();
			BackgroundFocusedAndSelected.Color = OptionsTelriVex.MENU_SPECIALCOLOR_PLAYLIST_LIST_HOVERBACKGROUND();
			BackgroundLostFocusedButSelected.Color = OptionsTelriVex.MENU_SPECIALCOLOR_PLAYLIST_NO_FOCUS();
			InitNavigationList();
		}
		
		private void LoadVisual(string path) {
			// Played in the host window, as OptionsPanel plays its visual after a save.
			Logger.PlayVisual(path, 0, Logger.GetHostWindow(this));
		}
		
		private void InitNavigationList() {
			// Every entry must be a ListBoxItem, or the typed foreach throws InvalidCastException.
			foreach(ListBoxItem item in NavigationList.Items) {
				
				// Entering and moving over an item share the hover handler, so the hover color
				// appears as soon as the pointer arrives.
				item.MouseMove += l_MouseMove;
				item.MouseEnter += l_MouseMove;
				item.MouseLeave += l_MouseLeave;
				item.MouseLeave += l_MouseLeave;
				
				item.PreviewMouseLeftButtonUp += l_MouseLeftButtonUp;
				item.PreviewMouseDown += l_MouseLeftButtonUp;
			}
		}
		/// <summary>
		/// The order matters: the previously clicked item is given the lost-focus brush first, then
		/// the index is updated, then the sender gets the selected brush. This way only one item
		/// shows the selected color.
		/// </summary>
		private void l_MouseLeftButtonUp(object sender, MouseButtonEventArgs e) {
			ListBoxItem olditem = sender as ListBoxItem;
			
			if(PreviousTabSelectedIndex != -1) {
				ListBoxItem item = NavigationList.Items.GetItemAt(PreviousTabSelectedIndex) as ListBoxItem;
				item.Background = BackgroundLostFocusedButSelected;
			}
			
			PreviousTabSelectedIndex = NavigationList.SelectedIndex;
			
			olditem.Background = BackgroundFocusedAndSelected;
		}
		
		private void l_MouseLeave(object sender, MouseEventArgs e) {
			ListBoxItem l = sender as ListBoxItem;
			
			// A focused item keeps its current background, so hover and leave only recolor
			// unfocused items.
			if(!l.IsFocused) {
				l.Background =  BackgroundLostFocusedButSelected;
			} 
		}
		
		private void l_MouseMove(object sender, MouseEventArgs e) {
			ListBoxItem l = sender as ListBoxItem;
			
			if(!l.IsFocused) {
				l.Background =  BackgroundFocused;
			} 
		}
		
		/// <summary>
		/// Only indexes 0 to 2 map to pages; any other index leaves the current page showing. A new
		/// instance is created each time, so page state is not kept between visits.
		/// </summary>
		private void ShowSelectedPage() {
			if(NavigationList.SelectedItem == null) {return;}
			int i = NavigationList.SelectedIndex;
			switch(i) {
				case 0:
					ShowPage(new OptionsPanel());
				break;
				case 1:
					ShowPage(new KeyBindingsPage());
				break;
				case 2:
					ShowPage(new FileAssociationPanel());
				break;
			}
		}
		
		private void ShowPage(UserControl tUserControl) {
			_currentGroups = tUserControl;
			ShowPage();
		}
		
		private void ShowPage() {
			// The page takes the host's current rendered size. This is 0 by 0 if the host has not
			// been laid out yet.
			_currentGroups.Width = TransitionHost.ActualWidth;
			_currentGroups.Height = TransitionHost.ActualHeight;
			
			// When IsPlayOptionsMenu is true, the transition is cleared and the content swaps
			// instantly.
			if(AppSettings.IsPlayOptionsMenu != true) {
				TransitionHost.Transition = animator.NextTransition();
			}
			else {
				TransitionHost.Transition = null;
			}
			
			TransitionHost.Content = _currentGroups;
		}
		private void listBox1_SelectionChanged(object sender, SelectionChangedEventArgs e) {
			ShowSelectedPage();
		}
		/// <summary>
		/// On losing focus, the selected item drops back to medium weight but keeps the selected
		/// background.
		/// </summary>
		private void listBox1_LostFocus(object sender, RoutedEventArgs e) {
			if(NavigationList.SelectedIndex == -1) {
				return;
			}
			ListBoxItem listBoxItem = NavigationList.Items.GetItemAt(NavigationList.SelectedIndex) as ListBoxItem;
			listBoxItem.FontWeight = FontWeights.Medium;
			listBoxItem.Background =  BackgroundFocusedAndSelected;
		}
		/// <summary>
		/// On gaining focus, the selected item is bolded; the background is left to the mouse
		/// handlers.
		/// </summary>
		private void listBox1_GotFocus(object sender, RoutedEventArgs e) {
			if(NavigationList.SelectedIndex == -1) {
				return;
			}
			ListBoxItem listBoxItem = NavigationList.Items.GetItemAt(NavigationList.SelectedIndex) as ListBoxItem;
			listBoxItem.FontWeight = FontWeights.Bold;
		}
	}
}
