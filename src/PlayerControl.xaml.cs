using System.Windows.Controls;
using System.Windows.Input;

namespace App
{
    /// <summary>
    /// The rating popup MainWindow opens under a row's rating. When the user sets a rating it
    /// reports the rating with the row it was opened for.
    /// </summary>
    public partial class PlayerControl : UserControl
    {
        public delegate void SavePingHandler(int rating, int musicIndex, int dbIndex, PageItem item);

        public event SavePingHandler SavePing;

        public PlayerControl()
        {
            InitializeComponent();
        }

        /// <summary>The rating the popup opens with; SetSliderValue shows it.</summary>
        public int SliderValue { get; set; }

        /// <summary>The row's index in the list.</summary>
        public int MusicIndex { get; set; }

        /// <summary>The song's id in the database.</summary>
        public int DbIndex { get; set; }

        /// <summary>The row the popup was opened for.</summary>
        public PageItem CurrentMode { get; set; }

        public void SetSliderValue()
        {
            RatingSlider.Value = SliderValue;
        }

        private void RatingSlider_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The value is read when the button is released, after a click or a drag has moved the
            // thumb, so setting the slider from code never saves.
            SavePingHandler handler = SavePing;
            if (handler != null)
            {
                handler((int)RatingSlider.Value, MusicIndex, DbIndex, CurrentMode);
            }
        }
    }
}
