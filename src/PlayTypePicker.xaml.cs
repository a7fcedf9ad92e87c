#pragma warning disable 1591

namespace App {
    
    
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    internal class LocalizedStrings {
        
        private static System.Resources.ResourceManager resourceMan;
        
        private static System.Globalization.CultureInfo resourceCulture;
        
        internal LocalizedStrings() {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager {
            get {
                if (SingletonHolder136.Invoke(resourceMan, null)) {
                    System.Resources.ResourceManager manager = InstanceHolder021.Invoke(EmbeddedStrings.ReadEmbeddedString(1), SharedHolder057.Call(SingletonHolder100.Invoke(typeof(LocalizedStrings).TypeHandle)));
                    resourceMan = manager;
                }
                return resourceMan;
            }
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
    }
    
    /// <summary>
    /// PlayTypePicker
    /// </summary>
    public partial class PlaytypeSelector : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        #region Feilder
        private System.Windows.Media.Brush NormalBrush;
        private System.Windows.Media.Brush HoverBrush;
        private System.Windows.Media.Brush activeBrush;
        private bool isHoverSuppressed = false;
        #endregion //End Feilder
        
        private ActivationChecker Logger = new ActivationChecker();
        private string playtypeMenu = "";
        private Animator animator = new Animator();
        private System.Windows.Media.Effects.DropShadowEffect shadowEffect = new System.Windows.Media.Effects.DropShadowEffect();
        
        public PlaytypeSelector() {
            ServiceHolder028.Invoke(this);
        }
        
        public string PlaytypeMenu {
            get {
                return playtypeMenu;
            }
            set {
                playtypeMenu = value;
            }
        }

        public delegate void PlaytypeClickHandler(string playmenutype);

        public event PlaytypeClickHandler PlaytypeSelected;

        #region Event Method
        private void UserControl_Loaded(object sender, System.Windows.RoutedEventArgs e) {
            
            this.NormalBrush = ServiceHolder042.Invoke(StaticHolder97.Invoke());
            
            this.HoverBrush = ServiceHolder026.Invoke(this.Logger.GetValue(EmbeddedStrings.ReadEmbeddedString(141)));
            
            this.activeBrush = ServiceHolder042.Invoke(StaticHolder98.Invoke());
            
            EffectSetter.Invoke(this, this.shadowEffect);
            // Each item is named after the mode ApplyOrderFilter reads from the clicked panel's
            // Name, and shows the icon it sets for that mode.
            this.firstItemPanel.Name = EmbeddedStrings.ReadEmbeddedString(1637);
            this.secondItemPanel.Name = EmbeddedStrings.ReadEmbeddedString(1279);
            this.thirdItemPanel.Name = EmbeddedStrings.ReadEmbeddedString(2087);
            this.fourthItemPanel.Name = EmbeddedStrings.ReadEmbeddedString(2078);
            this.firstItemIcon.Source = this.Logger.LoadImage(EmbeddedStrings.ReadEmbeddedString(4890));
            this.secondItemIcon.Source = this.Logger.LoadImage(EmbeddedStrings.ReadEmbeddedString(4919));
            this.thirdItemIcon.Source = this.Logger.LoadImage(EmbeddedStrings.ReadEmbeddedString(4948));
            this.fourthItemIcon.Source = this.Logger.LoadImage(EmbeddedStrings.ReadEmbeddedString(4977));
        }
        
        public void Show() {
            Holder033.Invoke(this, System.Windows.Visibility.Visible);
            if ((AppSettings.DisableAnimations == false)) {
                this.animator.FadeIn(this, this, 200, new System.Windows.Point(0, 0));
            }
        }
        
        private void sp_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e) {
            System.Windows.Controls.StackPanel panel = (sender as System.Windows.Controls.StackPanel);
            SingletonHolder004.Call(panel, this.HoverBrush);
            if ((this.isHoverSuppressed == true)) {
                return;
            }
            this.isHoverSuppressed = true;
            this.animator.FadeIn(panel, this, 200, new System.Windows.Point(0.5, 0.5), 1, 1.1);
            this.animator.FadeInCompleted -= new Animator.AnimationCompletedHandler2(this.OnHoverAnimationCompleted);
            this.animator.FadeInCompleted += new Animator.AnimationCompletedHandler2(this.OnHoverAnimationCompleted);
        }
        
        private void sp_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e) {
            System.Windows.Controls.StackPanel panel = (sender as System.Windows.Controls.StackPanel);
            SingletonHolder004.Call(panel, SingletonHolder113.Invoke());
            this.animator.FadeIn(panel, this, 200, new System.Windows.Point(0.5, 0.5), 1.1, 1);
            this.isHoverSuppressed = false;
        }
        
        private void sp_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            System.Windows.Controls.StackPanel panel = (sender as System.Windows.Controls.StackPanel);
            this.playtypeMenu = CommandNames.Call(panel);
            Holder1162.Call(this.PlaytypeSelected, CommandNames.Call(panel));
            this.Hide();
        }
        
        public void Hide() {
            if ((AppSettings.DisableAnimations == false)) {
                this.animator.FadeOutCompleted -= new Animator.AnimationCompletedHandler(this.OnHideAnimationCompleted);
                this.animator.FadeOutCompleted += new Animator.AnimationCompletedHandler(this.OnHideAnimationCompleted);
                this.animator.FadeOut(this, this, 200, new System.Windows.Point(0, 0), 1, 0);
            }
            else {
                this.OnHideAnimationCompleted();
            }
        }
        
        private void OnHideAnimationCompleted() {
            Holder033.Invoke(this, System.Windows.Visibility.Hidden);
        }
        #endregion //End Event Method

        private void OnHoverAnimationCompleted()
        {
            this.isHoverSuppressed = false;
        }
    }
}
