/*
 * Pairs a frequency label with a slider: on load it formats HzValue into HzLabel, and whenever the
 * slider moves it mirrors the value into NowLabel and NowValue and raises slidervalueChanged.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using System.Windows.Media.Animation;
using Transitionals.Transitions;

namespace App
{
    /// <summary>
    /// 滚动条
    /// </summary>
    public partial class FrequencySlider : UserControl
    {
        public FrequencySlider()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Read only in UserControl_Loaded, so set it before loading; defaults to 100.
        /// </summary>
        public int HzValue { get { return hzValue; } set { hzValue = value; } }
        private int hzValue = 100;

        public int NowValue
        {
            get { return nowValue; }
            set
            {
                nowValue = value;
                ValueSlider.Value = NowValue;
            }
        }

        private int nowValue;

        public delegate void SliderValueChangedHandler();
        public event SliderValueChangedHandler slidervalueChanged;

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            string text;
            int hz = HzValue;
            text = hz.ToString();
            // 1000 and above is shown in thousands to one decimal: 12500 becomes 12.5 plus
            // embedded string 12917.
            if (HzValue >= 1000)
            {
                double khz = Math.Round(hzValue / 1000.0, 1);
                text = khz.ToString() + EmbeddedStrings.ReadEmbeddedString(12917);
            }
            HzLabel.Text = text + EmbeddedStrings.ReadEmbeddedString(12920);
        }

        private void slider5_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            NowLabel.Text = ValueSlider.Value.ToString();
            // The cast truncates and the setter writes back, so 3.7 snaps to 3 and re-fires this
            // handler.
            NowValue = (int)ValueSlider.Value;
            if (slidervalueChanged != null)
            {
                slidervalueChanged();
            }
        }
    }
}
