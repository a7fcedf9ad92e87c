using System;
using System.ComponentModel;
using System.Windows;

namespace App
{
    /// <summary>
    /// Shows the progress while files are added to a list: the file being added in
    /// txtblk_message and the count in pb. Closing the window cancels the adding.
    /// </summary>
    public partial class ProgressWindow : Window
    {
        /// <summary>
        /// Set once the user closes the window; the adding loop stops before the next file.
        /// </summary>
        public bool push;

        private bool closed;

        public ProgressWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Resets the bar and shows the window without blocking, so the adding loop keeps running.
        /// The window keeps its set Width and Height, which the caller centres it by.
        /// </summary>
        public void adjustWindow()
        {
            pb.Value = 0;
            Show();
        }

        /// <summary>
        /// Closes the window when the adding is over, unless the user has closed it already.
        /// </summary>
        public void closedControl()
        {
            if (!closed)
            {
                Close();
            }
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            push = true;
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            closed = true;
        }
    }
}
