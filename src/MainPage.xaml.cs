using System;
using System.Windows;
using System.Windows.Controls;

namespace App
{
    /// <summary>
    /// The program's home page, shown in a dialog from the menu.
    /// </summary>
    public partial class MainPage : UserControl
    {
        public MainPage()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            Browser.Navigate(AppSettings.WebUrl);
        }
    }
}
