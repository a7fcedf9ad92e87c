/*
 * Hosts a carousel image and its border, placed together at the canvas origin and sized to the
 * control.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Controls.Primitives;
using System.Data.SQLite;

namespace App
{
    public partial class CarouselControl : UserControl
    {
        public CarouselControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Pins both elements to the top-left corner before sizing them, so they overlap exactly.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.carouselImage.SetValue(Canvas.LeftProperty, 0d);
            this.carouselImage.SetValue(Canvas.TopProperty, 0d);

            this.carouselBorder.SetValue(Canvas.LeftProperty, 0d);
            this.carouselBorder.SetValue(Canvas.TopProperty, 0d);
            this.CenterElements();
        }

        /// <summary>
        /// Fits both elements to the control's current size, with no offset; call again after a
        /// resize to keep them filling it.
        /// </summary>
        public void CenterElements() //Size to window
        {
            this.carouselImage.Width = this.ActualWidth;
            this.carouselImage.Height = this.ActualHeight;
            this.carouselBorder.Width = this.ActualWidth;
            this.carouselBorder.Height = this.ActualHeight;
        }
    }
}
