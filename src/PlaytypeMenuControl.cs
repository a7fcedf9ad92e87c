/*
 * Shows a small popup of option panels that fades in at Pfrom and grows the hovered option. On a
 * click it stores the clicked panel's command value in PlaytypeMenu, passes it to PlaytypeClick
 * and fades the popup out. UserControl_Loaded must run before any hover, since it sets the hover
 * brush, effect, panel names and backgrounds. All animations go through one shared Animator, whose
 * completion events are detached before being reattached so each handler is attached at most once.
 * With animations disabled, the popup just appears and hides.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;

namespace App
{
    public partial class PlaytypeMenuControl : UserControl
    {
        private Brush NormalBrush;

        private Brush HoverBrush;

        private Brush accentBrush;

        private PlaytypeMenuControl.PlaytypeClickHandler playtypeClickHandlers;

        /// <summary>
        /// Set while a hover grow animation runs, so re-entering does not start another one. It is
        /// cleared by ResetHover when a fade-in completes, or by sp_MouseLeave.
        /// </summary>
        private bool isHoverSuppressed;

        private ActivationChecker Logger = new ActivationChecker();

        private Animator animator = new Animator();

        private DropShadowEffect dropShadow = new DropShadowEffect();

        public PlaytypeMenuControl()
        {
            this.InitializeComponent();
        }

        public string PlaytypeMenu { get; set; } = "";

        /// <summary>
        /// Adds and removes handlers without a lock. Each pass combines with the value just read,
        /// and CompareExchange stores the result only if no other thread changed the field
        /// meanwhile; otherwise the loop retries with the newer value.
        /// </summary>
        public event PlaytypeMenuControl.PlaytypeClickHandler PlaytypeClick
        {
            add
            {
                PlaytypeMenuControl.PlaytypeClickHandler b = playtypeClickHandlers;
                PlaytypeMenuControl.PlaytypeClickHandler temp;
                do
                {
                    temp = b;
                    PlaytypeMenuControl.PlaytypeClickHandler combination = (PlaytypeMenuControl.PlaytypeClickHandler)Delegate.Combine(temp, value);
                    b = Interlocked.CompareExchange(ref playtypeClickHandlers, combination, temp);
                }
                while ((object)b != (object)temp);
            }
            remove
            {
                PlaytypeMenuControl.PlaytypeClickHandler b = playtypeClickHandlers;
                PlaytypeMenuControl.PlaytypeClickHandler temp;
                do
                {
                    temp = b;
                    PlaytypeMenuControl.PlaytypeClickHandler combination = (PlaytypeMenuControl.PlaytypeClickHandler)Delegate.Remove(temp, value);
                    b = Interlocked.CompareExchange(ref playtypeClickHandlers, combination, temp);
                }
                while ((object)b != (object)temp);
            }
        }

        /// <summary>
        /// Must be set before ShowMenu, since both the opening fade-in and the closing fade-out in
        /// ToggleMenu use it as their point.
        /// </summary>
        public Point Pfrom { get; set; }

        public void ShowMenu()
        {
            this.Visibility = Visibility.Visible;
            Holder1072.Invoke(this);
            if (!AppSettings.DisableAnimations)
            {
                this.animator.FadeIn(this, this, 200, this.Pfrom);
            }
        }

        private void sp_MouseEnter(object sender, MouseEventArgs e)
        {
            // Detaches HideMenu from the fade-in completion so a finishing grow animation cannot
            // hide the menu.
            this.animator.FadeInCompleted -= new Animator.AnimationCompletedHandler2(this.HideMenu);
            StackPanel sp = sender as StackPanel;
            sp.Background = this.HoverBrush;
            if (this.isHoverSuppressed)
            {
                return;
            }

            this.isHoverSuppressed = true;
            // Removing before adding keeps ResetHover attached once, however often the mouse
            // enters.
            this.animator.FadeInCompleted -= new Animator.AnimationCompletedHandler2(this.ResetHover);
            this.animator.FadeInCompleted += new Animator.AnimationCompletedHandler2(this.ResetHover);
            this.animator.FadeIn(sp, this, 200, new Point(0.5, 0.5), 1, 1.1);
        }

        private void sp_MouseLeave(object sender, MouseEventArgs e)
        {
            StackPanel sp = sender as StackPanel;
            sp.Background = SingletonHolder113.Invoke();
            // Uses the same values as the grow animation in sp_MouseEnter, reversed from 1.1 to 1,
            // so the option shrinks back.
            this.animator.FadeIn(sp, this, 200, new Point(0.5, 0.5), 1.1, 1);
            this.isHoverSuppressed = false;
        }

        private void sp_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            StackPanel sp = sender as StackPanel;
            this.PlaytypeMenu = CommandNames.Invoke(sp);
            // The handler field is called directly, so a PlaytypeClick subscriber must be attached
            // before any option is clicked.
            this.playtypeClickHandlers(CommandNames.Invoke(sp));
            this.ToggleMenu();
        }

        /// <summary>
        /// This only closes the menu. It fades out toward Pfrom and hides through FadeOutCompleted,
        /// or hides at once when animations are off.
        /// </summary>
        public void ToggleMenu()
        {
            if (!AppSettings.DisableAnimations)
            {
                this.animator.FadeOutCompleted -= new Animator.AnimationCompletedHandler(this.HideMenu);
                this.animator.FadeOutCompleted += new Animator.AnimationCompletedHandler(this.HideMenu);
                this.animator.FadeOut(this, this, 200, this.Pfrom, 1, 0);
            }
            else
            {
                this.HideMenu();
            }
        }

        private void HideMenu()
        {
            // Hidden rather than Collapsed, so the control keeps its layout space while invisible.
            this.Visibility = Visibility.Hidden;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.NormalBrush = ServiceHolder042.Invoke(StaticHolder97.Invoke());
            this.HoverBrush = ServiceHolder026.Invoke(this.Logger.ConvertColor(EmbeddedStrings.ReadEmbeddedString(141)));
            this.accentBrush = ServiceHolder042.Invoke(StaticHolder98.Invoke());
            this.Effect = this.dropShadow;
            // Named after the commands HandleCommand2 compares the clicked option's Name with:
            // move, remove, delete the file and edit. HandleAction hides the fourth on the playing row.
            this.secondOptionPanel.Name = EmbeddedStrings.ReadEmbeddedString(3423);
            this.thirdOptionPanel.Name = EmbeddedStrings.ReadEmbeddedString(3432);
            this.fourthOptionPanel.Name = EmbeddedStrings.ReadEmbeddedString(3565);
            this.fifthOptionPanel.Name = EmbeddedStrings.ReadEmbeddedString(3439);
            // The background sp_MouseLeave gives back, so the options take the mouse before the
            // first hover too.
            this.secondOptionPanel.Background = SingletonHolder113.Invoke();
            this.thirdOptionPanel.Background = SingletonHolder113.Invoke();
            this.fourthOptionPanel.Background = SingletonHolder113.Invoke();
            this.fifthOptionPanel.Background = SingletonHolder113.Invoke();
        }

        private void ResetHover()
        {
            this.isHoverSuppressed = false;
        }

        public delegate void PlaytypeClickHandler(string playmenutype);
    }
}
