#pragma warning disable 1591

namespace App {
    using System;
    using System.Diagnostics;
    using System.Collections;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using System.Windows.Controls;
    using System.Data;
    
    
    public partial class ItemSelectorPanel : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        public ItemSelectorPanel() {
            this.InitializeComponent();
        }
        public delegate void MoveRequestedHandler(PageElement l, string lid, System.Collections.ArrayList li);
        
        public PageElement SelectedTarget;
        
        public bool HasSelection;
        
        private System.Windows.Media.Brush selectedBrush;
        
        private System.Windows.Media.Brush normalBrush;
        
        private int listIndex;
        
        public string CurrentPath = "";
        
        public string ItemKey = "";
        
        public System.Collections.ArrayList SelectedItems = new System.Collections.ArrayList();
        
        public string SelectedName = "";
        
        ItemSelectorPanel.MoveRequestedHandler moveRequested;
        
        ActivationChecker utils = new ActivationChecker();
        
        public event ItemSelectorPanel.MoveRequestedHandler MoveRequested {
            add {
                ItemSelectorPanel.MoveRequestedHandler l;
                ItemSelectorPanel.MoveRequestedHandler lx = this.moveRequested;
                do {
                    l = lx;
                    ItemSelectorPanel.MoveRequestedHandler lxx = ((ItemSelectorPanel.MoveRequestedHandler)(Holder1362.InvokeStatic(l, value)));
                    lx = System.Threading.Interlocked.CompareExchange(ref this.moveRequested, lxx, l);
                }
                while (((object)lx != (object)l));
            }
            remove {
                ItemSelectorPanel.MoveRequestedHandler l;
                ItemSelectorPanel.MoveRequestedHandler lx = this.moveRequested;
                do {
                    l = lx;
                    ItemSelectorPanel.MoveRequestedHandler lxx = ((ItemSelectorPanel.MoveRequestedHandler)(SingletonHolder092.InvokeStatic(l, value)));
                    lx = System.Threading.Interlocked.CompareExchange(ref this.moveRequested, lxx, l);
                }
                while (((object)lx != (object)l));
            }
        }
        private void UserControl_Loaded(object sender, System.Windows.RoutedEventArgs e) {
            try {
                if ((AppSettings.ShowHints == true)) {
                    Holder0302.InvokeStatic(this, BitmapFactory.Translate(EmbeddedStrings.ReadEmbeddedString(13173)));
                }
                this.selectedBrush = ServiceHolder042.InvokeStatic(SingletonHolder140.InvokeStatic());
                this.normalBrush = this.utils.GetBrush(EmbeddedStrings.ReadEmbeddedString(13186));
                string tableQuery = this.ItemKey;
                string[] words;
                string query;
                System.Data.DataTable foldersTable;
                System.Data.DataRow dr;
                System.Windows.Controls.Border bor;
                System.Windows.Controls.TextBlock tb;
                double h;
                words = StaticHolder128.InvokeInstance(tableQuery, new char[] { '_' });
                query = MessageFormatter.InvokeStatic(EmbeddedStrings.ReadEmbeddedString(13205), words[1].Replace("'", "''"), EmbeddedStrings.ReadEmbeddedString(13280));
                foldersTable = SharedHolder062.InvokeInstance(SharedHolder107.InvokeInstance(SqliteHelper.QueryDataSet(query)), 0);
                Holder0262.InvokeInstance(ChildrenAccessor.InvokeInstance(this.TilePanel));
                System.Collections.IEnumerator enumerator = SingletonHolder138.InvokeInstance(SharedHolder104.InvokeInstance(foldersTable));
                try {
                    while ((StaticHolder7.InvokeInstance(enumerator) == true)) {
                        dr = ((System.Data.DataRow)(StaticHolder64.InvokeInstance(enumerator)));
                        bor = Holder040.InvokeStatic();
                        StaticHolder26.InvokeInstance(bor, new System.Windows.Thickness(5, 5, 5, 0));
                        Holder052.InvokeInstance(bor, 25);
                        Holder1282.InvokeInstance(bor, this.normalBrush);
                        SingletonHolder090.InvokeInstance(bor, new System.Windows.Thickness(1, 1, 1, 1));
                        ServiceHolder151.InvokeInstance(bor, new System.Windows.CornerRadius(3));
                        Holder0302.InvokeInstance(bor, Holder0622.InvokeInstance(Holder1142.InvokeInstance(dr, EmbeddedStrings.ReadEmbeddedString(1365))));
                        Holder1102.InvokeInstance(bor, new System.Windows.Input.MouseButtonEventHandler(this.bor_MouseLeftButtonDown));
                        SingletonHolder051.InvokeInstance(bor, new System.Windows.Input.MouseButtonEventHandler(this.bor_MouseLeftButtonDown));
                        tb = Holder1092.InvokeStatic();
                        ServiceHolder121.InvokeInstance(tb, HoverBrushProvider.InvokeStatic());
                        StaticHolder26.InvokeInstance(tb, new System.Windows.Thickness(0, 2, 0, 0));
                        Holder086.InvokeInstance(tb, Holder0622.InvokeInstance(Holder1142.InvokeInstance(dr, EmbeddedStrings.ReadEmbeddedString(2588))));
                        System.Windows.Size x = ActivationChecker.MeasureText(ServiceHolder037.InvokeInstance(tb), Holder0652.InvokeInstance(tb), Holder0622.InvokeInstance(SharedHolder023.InvokeInstance(tb)));
                        h = ServiceHolder046.InvokeStatic(ref x);
                        if ((h < 140)) {
                            h = 140;
                        }
                        Holder066.InvokeInstance(tb, h);
                        Holder066.InvokeInstance(bor, h);
                        SharedHolder123.InvokeInstance(tb, System.Windows.TextAlignment.Center);
                        Holder1212.InvokeInstance(bor, tb);
                        Holder0812.InvokeInstance(tb, Holder085.InvokeStatic());
                        int i = Holder0732.InvokeInstance(ChildrenAccessor.InvokeInstance(this.TilePanel), bor);
                    }
                }
                finally {
                    System.IDisposable d = (enumerator as System.IDisposable);
                    if ((d != null)) {
                        Holder015.InvokeInstance(d);
                    }
                }
            }
            catch (System.Exception e1) {
                this.utils.HandleError(e1);
            }
        }
        private void bor_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            this.ResetBorders();
            System.Windows.Controls.Border b2 = (sender as System.Windows.Controls.Border);
            Holder1282.InvokeInstance(b2, this.selectedBrush);
        }
        private void ResetBorders() {
            int ix = 0;
            while ((ix < ChildCounter.InvokeInstance(ChildrenAccessor.InvokeInstance(this.TilePanel)))) {
                System.Windows.Controls.Border bor1 = (Holder136.InvokeInstance(ChildrenAccessor.InvokeInstance(this.TilePanel), ix) as System.Windows.Controls.Border);
                Holder1282.InvokeInstance(bor1, this.normalBrush);
                ix = (ix + 1);
            }
        }
        private void button1_Click(object sender, System.Windows.RoutedEventArgs e) {
            this.HasSelection = false;
            int i = 0;
            while ((i < ChildCounter.InvokeInstance(ChildrenAccessor.InvokeInstance(this.TilePanel)))) {
                System.Windows.Controls.Border bor1 = (Holder136.InvokeInstance(ChildrenAccessor.InvokeInstance(this.TilePanel), i) as System.Windows.Controls.Border);
                if ((Holder106.InvokeInstance(bor1) == this.selectedBrush)) {
                    this.HasSelection = true;
                    StaticHolder92.InvokeInstance(this.SelectedItems);
                    int sss = Holder110.InvokeInstance(this.SelectedItems, this.CurrentPath);
                    this.SelectedName = Holder0622.InvokeInstance(ServiceHolder015.InvokeInstance(bor1));
                    this.utils.MoveToList(this.CurrentPath, this.listIndex, this.SelectedName);
                    Holder1292.InvokeInstance(this.moveRequested, this.SelectedTarget, this.SelectedName, this.SelectedItems);
                    break;
                }
                i = (i + 1);
            }
            DualHolder090.InvokeInstance(this.utils.FindHost(this));
        }
    }
}

#pragma warning restore 1591
