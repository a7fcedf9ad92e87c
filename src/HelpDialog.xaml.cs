using System;
using System.Diagnostics;
using System.Windows;

namespace App
{
    /// <summary>
    /// The help window: it names the program and links to its web site, where the help is.
    /// </summary>
    public partial class HelpDialog : Window
    {
        public HelpDialog()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Title = AppSettings.AppName;
            SiteText.Text = AppSettings.WebUrl;
        }

        /// <summary>
        /// Opens the site the way the main window's web link does.
        /// </summary>
        private void SiteLink_Click(object sender, RoutedEventArgs e)
        {
            Process process = new Process();
            process.StartInfo.FileName = EmbeddedStrings.ReadEmbeddedString(3337);
            process.StartInfo.Arguments = AppSettings.WebUrl;
            process.Start();
            process.Dispose();
        }
    }
}
