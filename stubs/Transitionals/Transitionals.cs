// Stand-in for Transitionals, a WPF transitions library that no registry serves: a content
// control that shows its new content through a transition, and two transitions made of plain
// WPF animations. Only what the program uses is here.
namespace Transitionals
{
    using System;
    using System.Windows;
    using Transitionals.Controls;

    /// <summary>The way a TransitionElement brings in its new content.</summary>
    public abstract class Transition
    {
        protected static readonly Duration Length = new Duration(TimeSpan.FromMilliseconds(400));

        protected internal abstract void Begin(TransitionElement host, UIElement content);
    }
}

namespace Transitionals.Controls
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>A ContentControl that runs its Transition, when one is set, on each new content.</summary>
    public class TransitionElement : ContentControl
    {
        public TransitionElement()
        {
            ClipToBounds = true;
        }

        public Transition Transition { get; set; }

        protected override void OnContentChanged(object oldContent, object newContent)
        {
            base.OnContentChanged(oldContent, newContent);
            UIElement content = newContent as UIElement;
            if (Transition != null && content != null)
            {
                Transition.Begin(this, content);
            }
        }
    }
}

namespace Transitionals.Transitions
{
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using Transitionals.Controls;

    /// <summary>Fades the new content in.</summary>
    public class FadeTransition : Transition
    {
        protected internal override void Begin(TransitionElement host, UIElement content)
        {
            content.BeginAnimation(UIElement.OpacityProperty, new DoubleAnimation(0d, 1d, Length));
        }
    }

    /// <summary>Slides the new content in from the right edge of the host.</summary>
    public class TranslateTransition : Transition
    {
        protected internal override void Begin(TransitionElement host, UIElement content)
        {
            TranslateTransform offset = new TranslateTransform();
            content.RenderTransform = offset;
            offset.BeginAnimation(TranslateTransform.XProperty, new DoubleAnimation(host.ActualWidth, 0d, Length));
        }
    }
}
