using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace App
{
    /// <summary>
    /// The seek bar. Its slider holds the playing position and, as its maximum, the stream's
    /// length, both in bytes. Releasing the mouse on the bar asks MainWindow to seek there.
    /// </summary>
    public partial class BarMarker : UserControl
    {
        public delegate void ResetHandler();

        public event ResetHandler ResetRequested;

        public BarMarker()
        {
            InitializeComponent();
        }

        /// <summary>The stream's length, which MainWindow sets as the slider's maximum.</summary>
        public double TotalLength
        {
            get
            {
                return Slider.Maximum;
            }
        }

        private void Slider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The fill covers the played part of the bar.
            if (Slider.Maximum > 0)
            {
                progressFill.Width = Slider.Value / Slider.Maximum * ActualWidth;
            }
            else
            {
                progressFill.Width = 0;
            }
        }

        private void UserControl_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            ResetHandler handler = ResetRequested;
            if (handler != null)
            {
                handler();
            }
        }
    }
}
