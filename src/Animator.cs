using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Transitionals;
using Transitionals.Transitions;

namespace App
{
    /// <summary>
    /// The animations the views start. Each runs as one Storyboard and holds its end value (but
    /// the scale of a window, see Scale). The scale animations share one implementation and
    /// differ only in the completion event they raise.
    /// </summary>
    public class Animator
    {
        public delegate void AnimationCompletedHandler();

        public delegate void AnimationCompletedHandler2();

        /// <summary>Raised when a FadeIn ends.</summary>
        public event AnimationCompletedHandler2 FadeInCompleted;

        /// <summary>Raised when a FadeOut ends.</summary>
        public event AnimationCompletedHandler FadeOutCompleted;

        /// <summary>Raised when an AnimateScale ends.</summary>
        public event AnimationCompletedHandler Completed;

        /// <summary>Raised when the rotation started by Animate ends.</summary>
        public event AnimationCompletedHandler AnimationCompleted;

        private int transitionIndex;

        /// <summary>
        /// Scales the element from one factor to another about the origin (0..1 of its size),
        /// with no completion event.
        /// </summary>
        public void ScaleIn(FrameworkElement element, FrameworkElement host, int duration, Point origin, double from, double to)
        {
            Scale(element, host, duration, origin, from, to, null);
        }

        /// <summary>
        /// Grows the element from nothing to its full size about the origin.
        /// </summary>
        public void FadeIn(FrameworkElement element, FrameworkElement host, int duration, Point origin)
        {
            FadeIn(element, host, duration, origin, 0d, 1d);
        }

        public void FadeIn(FrameworkElement element, FrameworkElement host, int duration, Point origin, double from, double to)
        {
            Scale(element, host, duration, origin, from, to, delegate
            {
                // The event is read when the animation ends, so a handler added after the call
                // still runs.
                AnimationCompletedHandler2 handler = FadeInCompleted;
                if (handler != null)
                {
                    handler();
                }
            });
        }

        public void FadeOut(FrameworkElement element, FrameworkElement host, int duration, Point origin, double from, double to)
        {
            Scale(element, host, duration, origin, from, to, delegate
            {
                AnimationCompletedHandler handler = FadeOutCompleted;
                if (handler != null)
                {
                    handler();
                }
            });
        }

        public void AnimateScale(FrameworkElement element, FrameworkElement host, int duration, Point origin, double from, double to)
        {
            Scale(element, host, duration, origin, from, to, delegate
            {
                AnimationCompletedHandler handler = Completed;
                if (handler != null)
                {
                    handler();
                }
            });
        }

        /// <summary>
        /// Turns the element about its centre from one angle to another, in degrees.
        /// </summary>
        public void Animate(FrameworkElement element, FrameworkElement host, int duration, double from, double to)
        {
            RotateTransform rotation = element.RenderTransform as RotateTransform;
            if (rotation == null || rotation.IsFrozen)
            {
                element.RenderTransform = new RotateTransform(from);
            }
            element.RenderTransformOrigin = new Point(0.5, 0.5);
            Run(host, delegate
            {
                AnimationCompletedHandler handler = AnimationCompleted;
                if (handler != null)
                {
                    handler();
                }
            }, Part(element, new PropertyPath("(0).(1)", UIElement.RenderTransformProperty, RotateTransform.AngleProperty), from, to, duration, 0));
        }

        /// <summary>
        /// Fades the element's opacity after a delay in milliseconds. The element keeps the start
        /// opacity while it waits, so staggered items appear one after another.
        /// </summary>
        public void AnimateOpacity(double from, double to, UIElement element, double duration, int delay)
        {
            element.Opacity = from;
            Run(null, null, Part(element, new PropertyPath(UIElement.OpacityProperty), from, to, duration, delay));
        }

        /// <summary>
        /// Moves an element on its Canvas after a delay in milliseconds. Until the delay has passed
        /// the element stays where it is.
        /// </summary>
        public void SetToPosition(double fromLeft, double toLeft, double fromTop, double toTop, UIElement element, int duration, int delay)
        {
            Run(null, null,
                Part(element, new PropertyPath(Canvas.LeftProperty), fromLeft, toLeft, duration, delay),
                Part(element, new PropertyPath(Canvas.TopProperty), fromTop, toTop, duration, delay));
        }

        public void AnimateMove(double fromTop, double toTop, double fromLeft, double toLeft, UIElement element, int duration)
        {
            SetToPosition(fromLeft, toLeft, fromTop, toTop, element, duration, 0);
        }

        /// <summary>
        /// Hands out the next transition, a fade and a slide in turn.
        /// </summary>
        public Transition NextTransition()
        {
            transitionIndex = (transitionIndex + 1) % 2;
            if (transitionIndex == 1)
            {
                return new FadeTransition();
            }
            return new TranslateTransition();
        }

        private static void Scale(FrameworkElement element, FrameworkElement host, int duration, Point origin, double from, double to, Action done)
        {
            // A Window takes no transform but the identity, so its root content is scaled. That
            // scale rests at 1 and the animation lets go of it when it ends: every scale of a
            // window ends at full size, as the callers that then reset the window's transform
            // expect (after the close animation the program has already ended).
            FillBehavior fill = FillBehavior.HoldEnd;
            Window window = element as Window;
            if (window != null)
            {
                element = (FrameworkElement)window.Content;
                element.RenderTransform = new ScaleTransform();
                fill = FillBehavior.Stop;
            }
            // A shared or frozen transform cannot be animated, so the element gets its own.
            ScaleTransform scale = element.RenderTransform as ScaleTransform;
            if (scale == null || scale.IsFrozen)
            {
                element.RenderTransform = new ScaleTransform(from, from);
            }
            element.RenderTransformOrigin = origin;
            DoubleAnimation scaleX = Part(element, new PropertyPath("(0).(1)", UIElement.RenderTransformProperty, ScaleTransform.ScaleXProperty), from, to, duration, 0);
            DoubleAnimation scaleY = Part(element, new PropertyPath("(0).(1)", UIElement.RenderTransformProperty, ScaleTransform.ScaleYProperty), from, to, duration, 0);
            scaleX.FillBehavior = fill;
            scaleY.FillBehavior = fill;
            Run(host, done, scaleX, scaleY);
        }

        private static DoubleAnimation Part(DependencyObject target, PropertyPath path, double from, double to, double duration, int delay)
        {
            DoubleAnimation animation = new DoubleAnimation(from, to, new Duration(TimeSpan.FromMilliseconds(duration)));
            animation.BeginTime = TimeSpan.FromMilliseconds(delay);
            Storyboard.SetTarget(animation, target);
            Storyboard.SetTargetProperty(animation, path);
            return animation;
        }

        /// <summary>
        /// Starts the parts together. The host, when there is one, is the storyboard's containing
        /// object.
        /// </summary>
        private static void Run(FrameworkElement host, Action done, params Timeline[] parts)
        {
            Storyboard board = new Storyboard();
            foreach (Timeline part in parts)
            {
                board.Children.Add(part);
            }
            if (done != null)
            {
                board.Completed += delegate { done(); };
            }
            if (host != null)
            {
                board.Begin(host);
            }
            else
            {
                board.Begin();
            }
        }
    }
}
