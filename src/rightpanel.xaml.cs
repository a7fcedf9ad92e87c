using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Markup;
using System.Windows.Resources;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Effects;
using System.Windows.Threading;
using Transitionals;
using Transitionals.Controls;
using Transitionals.Transitions;

namespace App
{
    public partial class ColorPickerPanel : UserControl
    {
        /// <summary>
        /// Handler signature for ColorSelected; it receives the background name built in
        /// checkBox4_Click.
        /// </summary>
        public delegate void ColorSelectedHandler(string bgname);

        /// <summary>
        /// Raised from checkBox4_Click each time a colour checkbox is clicked, carrying the
        /// composed background name.
        /// </summary>
        public event ColorSelectedHandler ColorSelected;
        /// <summary>
        /// Shadow effect that is attached to the panel in UserControl_Loaded.
        /// </summary>
        private DropShadowEffect ds = new DropShadowEffect();
        private Animator animator = new Animator();
        public string SelectedBackground = "";

        public ColorPickerPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clears all five checkboxes, then checks each one whose embedded string equals
        /// SelectedBackground; if nothing matches, all stay unchecked.
        /// </summary>
        public void ApplySelectedBackground()
        {
            changeassignState();
            if (SelectedBackground == EmbeddedStrings.ReadEmbeddedString(6879))
            {
                ColorCheckBox1.IsChecked = true;
            }
            if (SelectedBackground == EmbeddedStrings.ReadEmbeddedString(6894))
            {
                ColorCheckBox2.IsChecked = true;
            }
            if (SelectedBackground == EmbeddedStrings.ReadEmbeddedString(6909))
            {
                ColorCheckBox3.IsChecked = true;
            }
            if (SelectedBackground == EmbeddedStrings.ReadEmbeddedString(6924))
            {
                ColorCheckBox4.IsChecked = true;
            }
            if (SelectedBackground == EmbeddedStrings.ReadEmbeddedString(6939))
            {
                ColorCheckBox5.IsChecked = true;
            }
            // The handler is removed before it is added so repeated calls never attach
            // Storyboard1_Completed more than once.
            if (AppSettings.dragg == false)
            {
                animator.FadeInCompleted -= new Animator.AnimationCompletedHandler2(Storyboard1_Completed);
                animator.FadeInCompleted += new Animator.AnimationCompletedHandler2(Storyboard1_Completed);
                animator.FadeIn(this, this, 200, new Point(0.5, 0), 0, 1);
            }
        }

        /// <summary>
        /// When AppSettings.dragg is false, the panel fades out and Storyboard2_Completed hides it;
        /// otherwise it is hidden at once without animation.
        /// </summary>
        public void HidePanel()
        {
            if (AppSettings.dragg == false)
            {
                // Removing before adding keeps Storyboard2_Completed from running twice after
                // repeated hides.
                animator.FadeOutCompleted -= new Animator.AnimationCompletedHandler(Storyboard2_Completed);
                animator.FadeOutCompleted += new Animator.AnimationCompletedHandler(Storyboard2_Completed);
                animator.FadeOut(this, this, 200, new Point(0.5, 0), 1, 0);
            }
            else
            {
                Storyboard2_Completed();
            }
        }
        /// <summary>
        /// Runs when the fade-in finishes and does nothing.
        /// </summary>
        private void Storyboard1_Completed()
        {
        }
        private void Storyboard2_Completed()
        {
            // Hidden rather than Collapsed, so the panel still takes up its layout space.
            this.Visibility = Visibility.Hidden;
        }
        /// <summary>
        /// Unchecks every colour box; callers then check the chosen one.
        /// </summary>
        private void changeassignState()
        {
            ColorCheckBox1.IsChecked = false;
            ColorCheckBox2.IsChecked = false;
            ColorCheckBox3.IsChecked = false;
            ColorCheckBox4.IsChecked = false;
            ColorCheckBox5.IsChecked = false;
        }
        /// <summary>
        /// Click handler shared by the colour boxes: the checkbox name minus "ColorCheckBox" gives
        /// the suffix, so ColorCheckBox3 yields "3", which is placed between two embedded strings
        /// to form the background name.
        /// </summary>
        private void checkBox4_Click(object sender, RoutedEventArgs e)
        {
            CheckBox cbx = sender as CheckBox;
            changeassignState();
            cbx.IsChecked = true;
            string bgname = EmbeddedStrings.ReadEmbeddedString(6954) + cbx.Name.Replace("ColorCheckBox", "") + EmbeddedStrings.ReadEmbeddedString(6976);
            ColorSelected.Invoke(bgname);
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.Effect = ds;
        }

        /// <summary>
        /// The close button uses the same hide path, so it is animated unless AppSettings.dragg is
        /// true.
        /// </summary>
        private void button1_Click(object sender, RoutedEventArgs e)
        {
            HidePanel();
        }
       
    }
}
