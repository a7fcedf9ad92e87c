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
    public class PlaytypeSelector : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        #region Feilder
        private System.Windows.Media.Brush NormalBrush;
        private System.Windows.Media.Brush HoverBrush;
        private System.Windows.Media.Brush activeBrush;
        private bool isHoverSuppressed = false;
        #endregion //End Feilder
        
        #region Component
        internal System.Windows.Controls.StackPanel menuPanel;
        
        internal System.Windows.Controls.StackPanel firstItemPanel;
        
        internal System.Windows.Controls.Image firstItemIcon;
        
        internal System.Windows.Controls.TextBlock firstItemLabel;
        
        internal System.Windows.Controls.StackPanel secondItemPanel;
        
        internal System.Windows.Controls.Image secondItemIcon;
        
        internal System.Windows.Controls.TextBlock secondItemLabel;
        
        internal System.Windows.Controls.StackPanel thirdItemPanel;
        
        internal System.Windows.Controls.Image thirdItemIcon;
        
        internal System.Windows.Controls.TextBlock thirdItemLabel;
        
        internal System.Windows.Controls.StackPanel fourthItemPanel;
        
        internal System.Windows.Controls.Image fourthItemIcon;
        
        internal System.Windows.Controls.TextBlock fourthItemLabel;
        #endregion //End Component
        
        private bool contentLoaded;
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

        public event PlaytypeClickHandler playtypeclick;

        #region Event Method
        private void UserControl_Loaded(object sender, System.Windows.RoutedEventArgs e) {
            
            this.NormalBrush = ServiceHolder042.Invoke(StaticHolder97.Invoke());
            
            this.HoverBrush = ServiceHolder026.Invoke(this.Logger.GetValue(EmbeddedStrings.ReadEmbeddedString(141)));
            
            this.activeBrush = ServiceHolder042.Invoke(StaticHolder98.Invoke());
            
            EffectSetter.Invoke(this, this.shadowEffect);
        }
        
        public void Show() {
            Holder033.Invoke(this, System.Windows.Visibility.Visible);
            if ((AppSettings.AnimationsDisabled == false)) {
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
            Holder1162.Call(this.playtypeclick, CommandNames.Call(panel));
            this.Hide();
        }
        
        public void Hide() {
            if ((AppSettings.AnimationsDisabled == false)) {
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

        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (this.contentLoaded) {
                return;
            }
            this.contentLoaded = true;
            System.Uri resourceLocator = SingletonHolder040.Invoke(EmbeddedStrings.ReadEmbeddedString(170), System.UriKind.Relative);
            StaticHolder115.Invoke(this, resourceLocator);
        }

        /// <summary>
        /// Connect
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            int id = connectionId;
            switch (id)
            {
                case 1:
                    StaticHolder40.Call(((PlaytypeSelector)(target)), new System.Windows.RoutedEventHandler(this.UserControl_Loaded));
                    return;
                case 2:
                    this.menuPanel = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 3:
                    this.firstItemPanel = ((System.Windows.Controls.StackPanel)(target));
                    StaticHolder139.Call(this.firstItemPanel, new System.Windows.Input.MouseEventHandler(this.sp_MouseEnter));
                    Holder112.Call(this.firstItemPanel, new System.Windows.Input.MouseEventHandler(this.sp_MouseLeave));
                    SingletonHolder051.Call(this.firstItemPanel, new System.Windows.Input.MouseButtonEventHandler(this.sp_MouseLeftButtonDown));
                    return;
                case 4:
                    this.firstItemIcon = ((System.Windows.Controls.Image)(target));
                    return;
                case 5:
                    this.firstItemLabel = ((System.Windows.Controls.TextBlock)(target));
                    return;
                case 6:
                    this.secondItemPanel = ((System.Windows.Controls.StackPanel)(target));
                    StaticHolder139.Call(this.secondItemPanel, new System.Windows.Input.MouseEventHandler(this.sp_MouseEnter));
                    Holder112.Call(this.secondItemPanel, new System.Windows.Input.MouseEventHandler(this.sp_MouseLeave));
                    SingletonHolder051.Call(this.secondItemPanel, new System.Windows.Input.MouseButtonEventHandler(this.sp_MouseLeftButtonDown));
                    return;
                case 7:
                    this.secondItemIcon = ((System.Windows.Controls.Image)(target));
                    return;
                case 8:
                    this.secondItemLabel = ((System.Windows.Controls.TextBlock)(target));
                    return;
                case 9:
                    this.thirdItemPanel = ((System.Windows.Controls.StackPanel)(target));
                    StaticHolder139.Call(this.thirdItemPanel, new System.Windows.Input.MouseEventHandler(this.sp_MouseEnter));
                    Holder112.Call(this.thirdItemPanel, new System.Windows.Input.MouseEventHandler(this.sp_MouseLeave));
                    SingletonHolder051.Call(this.thirdItemPanel, new System.Windows.Input.MouseButtonEventHandler(this.sp_MouseLeftButtonDown));
                    return;
                case 10:
                    this.thirdItemIcon = ((System.Windows.Controls.Image)(target));
                    return;
                case 11:
                    this.thirdItemLabel = ((System.Windows.Controls.TextBlock)(target));
                    return;
                case 12:
                    this.fourthItemPanel = ((System.Windows.Controls.StackPanel)(target));
                    StaticHolder139.Call(this.fourthItemPanel, new System.Windows.Input.MouseEventHandler(this.sp_MouseEnter));
                    Holder112.Call(this.fourthItemPanel, new System.Windows.Input.MouseEventHandler(this.sp_MouseLeave));
                    SingletonHolder051.Call(this.fourthItemPanel, new System.Windows.Input.MouseButtonEventHandler(this.sp_MouseLeftButtonDown));
                    return;
                case 13:
                    this.fourthItemIcon = ((System.Windows.Controls.Image)(target));
                    return;
                case 14:
                    this.fourthItemLabel = ((System.Windows.Controls.TextBlock)(target));
                    return;
                default:
                    this.contentLoaded = true;
                    return;
            }
        }
        private void OnHoverAnimationCompleted()
        {
            this.isHoverSuppressed = false;
        }
    }
}
