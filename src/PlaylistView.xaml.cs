/*
 * A user control that shows a line of text over a canvas and holds a playlist's id, name, item
 * count and a CD-drive flag for its owner to read. UpdateHighlight gives the canvas a background
 * that pulses between two colors, or a plain white one when low effects are on, and ResetHighlight
 * clears it to transparent.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
namespace App
{
    public partial class PlaylistView : System.Windows.Controls.UserControl
    {
        int nums;
        bool isCd;
        /// <summary>
        /// Stays -1 until the owner assigns an id.
        /// </summary>
        int playlistId = -1;
        string playlistName = "";
        string text = "";
        /// <summary>
        /// Used here only to turn the two embedded color names into colors for the highlight.
        /// </summary>
        ActivationChecker AppLogger = new ActivationChecker();
        public PlaylistView()
        {
            (this).InitializeComponent();
        }
        public int ItemCount
        {
            get
            {
                return nums;
            }
            set
            {
                nums = value;
            }
        }
        public int PlaylistId
        {
            get
            {
                return playlistId;
            }
            set
            {
                playlistId = value;
            }
        }
        public string PlaylistName
        {
            get
            {
                return playlistName;
            }
            set
            {
                playlistName = value;
            }
        }
        public bool IsCdDrive
        {
            get
            {
                return isCd;
            }
            set
            {
                isCd = value;
            }
        }
        public string DisplayText
        {
            get
            {
                return text;
            }
            set
            {
                // The setter pushes the value into mainTextBlock at once; the getter returns the
                // stored copy, not the block's current text.
                text = value;
                (mainTextBlock).Text = text;
            }
        }
        /// <summary>
        /// When the control loads, the canvas and text block take its explicit Width and Height, so
        /// both fill the whole control.
        /// </summary>
        void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            (mainCanvas).Width = (this).Width;
            (mainCanvas).Height = (this).Height;
            (mainTextBlock).Width = (this).Width;
            (mainTextBlock).Height = (this).Height;
        }
        public void UpdateHighlight()
        {
            if (AppSettings.LowEffects)
            {
                (mainCanvas).Background = Brushes.White;
                return;
            }
            // The color runs from the first value to the second over 3 seconds, back again, and
            // repeats forever; From overrides the brush's Transparent start color.
            ColorAnimation e = new ColorAnimation();
            (e).From = AppLogger.GetColor(EmbeddedStrings.ReadEmbeddedString(20505));
            (e).To = AppLogger.GetColor(EmbeddedStrings.ReadEmbeddedString(20524));
            (e).Duration = new Duration(TimeSpan.FromMilliseconds(3000));
            (e).AutoReverse = true;
            (e).RepeatBehavior = RepeatBehavior.Forever;
            // Each call makes a new brush that replaces the old background, so repeated calls
            // don't stack animations on one brush.
            Brush l = new SolidColorBrush(Colors.Transparent);
            (l).BeginAnimation(SolidColorBrush.ColorProperty, e);
            (mainCanvas).Background = l;
        }
        /// <summary>
        /// Replacing the brush ends the visible pulse, and also clears the white background set
        /// under low effects.
        /// </summary>
        public void ResetHighlight()
        {
            (mainCanvas).Background = Brushes.Transparent;
        }
    }
}
