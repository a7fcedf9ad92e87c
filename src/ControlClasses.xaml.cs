/*
 * Runs a repeating pulse on three borders of a details panel. RunPulseSequence first calls Clear
 * to stop any running pulse, then calls AnimatePulse once for each border. AnimatePulse gives the
 * element two scale transforms and storyboards that repeat forever, and stores those storyboards
 * in the pulses list so Clear can remove them later. The borders are sized to the control only
 * when it loads.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Media;
using System.Windows;
using System.Data.SQLite;
using System.Data.Common;

namespace App {
    public partial class DetailsPanel : System.Windows.Controls.UserControl {

        /// <summary>
        /// Holds every controllable storyboard that AnimatePulse starts, two per call, so Clear can
        /// remove them; Clear empties it afterwards.
        /// </summary>
        private System.Collections.Generic.List<Storyboard> pulses = new System.Collections.Generic.List<Storyboard>();

        public DetailsPanel()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Sizing happens once at load, so later resizes of the control do not change the
            // borders.
            FirstBorder.Width = ActualWidth;
            FirstBorder.Height = ActualHeight;
            SecondBorder.Width = ActualWidth;
            SecondBorder.Height = ActualHeight;
            ThirdBorder.Width = ActualWidth;
            ThirdBorder.Height = ActualHeight;
        }

        public void RunPulseSequence()
        {
            // A new track restarts the pulse rather than adding a second one.
            Clear();
            // Each border animates over 3000 ms, and the second scale target shrinks from 5 to 4
            // to 3 across the borders. Opacity uses equal from and to values, so it stays fixed,
            // for example at 0.4 for the first border.
            AnimatePulse(FirstBorder, 3000, 1d, 1.1, 1d, 5d, 0.4, 0.4);
            AnimatePulse(SecondBorder, 3000, 1d, 1.1, 1d, 4d, 0.6, 0.6);
            AnimatePulse(ThirdBorder, 3000, 1d, 1.1, 1d, 3d, 0.8, 0.8);
        }

        public void AnimatePulse(System.Windows.FrameworkElement element, int duration, double scaleFrom, double scaleTo, double scale2From, double scale2To, double opacityFrom, double opacityTo)
        {
            try
            {
                Storyboard sbOpacity = new Storyboard();
                Storyboard sbOpacity2 = new Storyboard();
                sbOpacity.RepeatBehavior = RepeatBehavior.Forever;
                sbOpacity2.RepeatBehavior = RepeatBehavior.Forever;
                RenderOptions.SetBitmapScalingMode(element, System.Windows.Media.BitmapScalingMode.LowQuality);
                ScaleTransform sc = new ScaleTransform();
                ScaleTransform sc2 = new ScaleTransform();
                // The names go into this control's namescope so the storyboards can find their
                // targets by name when they begin.
                this.RegisterName(EmbeddedStrings.ReadEmbeddedString(6101), sc);
                this.RegisterName(EmbeddedStrings.ReadEmbeddedString(6108), sc2);
                DoubleAnimation da = new DoubleAnimation();
                Storyboard.SetTargetName(da, EmbeddedStrings.ReadEmbeddedString(6101));
                sbOpacity.Children.Add(da);
                da.Duration = new Duration(TimeSpan.FromMilliseconds(duration));
                da.From = scaleFrom;
                da.To = scaleTo;
                DoubleAnimation da2 = new DoubleAnimation();
                Storyboard.SetTargetName(da2, EmbeddedStrings.ReadEmbeddedString(6108));
                sbOpacity2.Children.Add(da2);
                da2.Duration = new Duration(TimeSpan.FromMilliseconds(duration));
                da2.From = scale2From;
                da2.To = scale2To;
                // Both transforms sit in one group, so their scales multiply on the element,
                // centred by the origin of (0.5, 0.5).
                TransformGroup tg = new TransformGroup();
                (tg).Children.Add(sc);
                (tg).Children.Add(sc2);
                element.RenderTransform = tg;
                element.RenderTransformOrigin = new Point(0.5, 0.5);
                Storyboard.SetTargetProperty(da, new PropertyPath(EmbeddedStrings.ReadEmbeddedString(6115)));
                Storyboard.SetTargetProperty(da2, new PropertyPath(EmbeddedStrings.ReadEmbeddedString(6128)));
                // Beginning with this as the containing object and with controllable set to true
                // is what lets Clear later call Remove(this).
                sbOpacity.Begin(this, true);
                sbOpacity2.Begin(this, true);
                pulses.Add(sbOpacity);
                pulses.Add(sbOpacity2);
                // Unregistering after Begin frees the names so the next call can register them
                // again, because RegisterName throws on a name already in use.
                this.UnregisterName(EmbeddedStrings.ReadEmbeddedString(6101));
                this.UnregisterName(EmbeddedStrings.ReadEmbeddedString(6108));
                DoubleAnimation da3 = new DoubleAnimation();
                da3.From = opacityFrom;
                da3.To = opacityTo;
                da3.Duration = new Duration(TimeSpan.FromMilliseconds(duration));
                da3.RepeatBehavior = RepeatBehavior.Forever;
                // Opacity is animated directly on the element rather than through a storyboard, so
                // Clear has to reset it separately.
                element.BeginAnimation(System.Windows.UIElement.OpacityProperty, da3);
            } catch {}
        }

        /// <summary>
        /// Stops the pulse, as when playback stops.
        /// </summary>
        public void Clear()
        {
            // Removing each storyboard stops it and drops the values it animated.
            foreach (Storyboard pulse in pulses)
            {
                pulse.Remove(this);
            }
            pulses.Clear();
            // Passing null clears the opacity animation that AnimatePulse started.
            FirstBorder.BeginAnimation(System.Windows.UIElement.OpacityProperty, null);
            SecondBorder.BeginAnimation(System.Windows.UIElement.OpacityProperty, null);
            ThirdBorder.BeginAnimation(System.Windows.UIElement.OpacityProperty, null);
        }
    }
}
