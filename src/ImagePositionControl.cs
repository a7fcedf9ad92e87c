/*
 * A user control whose Position setter stores the value and then passes MovingImage an amount
 * derived from it, which never goes below zero.
 */
namespace App
{
    using System.Windows;
    using System.Windows.Controls;

    public partial class ImagePositionControl : UserControl
    {
        private double position;

        public ImagePositionControl()
        {
            Holder077.Invoke(this);
        }

        public double Position
        {
            get
            {
                return this.position;
            }
            set
            {
                this.position = value;
                // For example, with 100 from StaticHolder121 and a position of 30, 70 is passed; a
                // position of 100 or more passes 0.
                if (this.position < StaticHolder121.Invoke(this.MovingImage))
                {
                    ServiceHolder144.Invoke(this.MovingImage, StaticHolder121.Invoke(this.MovingImage) - this.position);
                }
                else
                {
                    ServiceHolder144.Invoke(this.MovingImage, 0.0);
                }
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }
    }
}
