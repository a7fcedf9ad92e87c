using System.Diagnostics;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Media.Media3D;
using System.Windows.Media.TextFormatting;
using System.Windows.Shapes;

namespace App
{
    public partial class MainWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId) {
                case 1:
                    this.rootWindow = ((App.MainWindow)(target));
                    this.rootWindow.Loaded += new System.Windows.RoutedEventHandler(this.Window_Loaded);
                    this.rootWindow.Closing += new System.ComponentModel.CancelEventHandler(this.namemain_Closing);
                    this.rootWindow.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.namemain_PreviewKeyDown);
                    this.rootWindow.PreviewMouseDoubleClick += new System.Windows.Input.MouseButtonEventHandler(this.namemain_PreviewMouseDoubleClick);
                    return;
                case 2:
                    this.Frame = ((System.Windows.Controls.Border)(target));
                    return;
                case 3:
                    this.rootCanvas = ((System.Windows.Controls.Canvas)(target));
                    return;
                case 4:
                    this.Plot = ((System.Windows.Controls.Canvas)(target));
                    this.Plot.PreviewMouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.cavmain_PreviewMouseLeftButtonDown);
                    this.Plot.MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.cavmain_MouseDown);
                    return;
                case 5:
                    this.ContentCanvas = ((System.Windows.Controls.Canvas)(target));
                    return;
                case 6:
                    this.ChartScroller = ((System.Windows.Controls.ScrollViewer)(target));
                    this.ChartScroller.ScrollChanged += new System.Windows.Controls.ScrollChangedEventHandler(this.scrollViewer1_ScrollChanged);
                    return;
                case 7:
                    this.ChartCanvas = ((System.Windows.Controls.Canvas)(target));
                    return;
                case 8:
                    this.thumbnailPanel = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 9:
                    this.Highlight = ((System.Windows.Controls.Border)(target));
                    return;
                case 10:
                    this.backgroundCanvas = ((System.Windows.Controls.Canvas)(target));
                    return;
                case 11:
                    this.TitleText = ((System.Windows.Controls.TextBlock)(target));
                    this.TitleText.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.txtptimes_MouseLeftButtonDown);
                    return;
                case 12:
                    this.LegendStack = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 13:
                    this.HeaderLabel = ((System.Windows.Controls.TextBlock)(target));
                    this.HeaderLabel.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.txtptimes_MouseLeftButtonDown);
                    return;
                case 14:
                    this.DetailText = ((System.Windows.Controls.TextBlock)(target));
                    this.DetailText.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.txtptimes_MouseLeftButtonDown);
                    return;
                case 15:
                    this.BodyText = ((System.Windows.Controls.TextBlock)(target));
                    this.BodyText.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.txtptimes_MouseLeftButtonDown);
                    return;
                case 16:
                    this.DetailLabel = ((System.Windows.Controls.TextBlock)(target));
                    this.DetailLabel.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.txtptimes_MouseLeftButtonDown);
                    return;
                case 17:
                    this.Divider = ((System.Windows.Controls.Border)(target));
                    return;
                case 18:
                    this.EntryPanel = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 19:
                    this.entryText = ((System.Windows.Controls.TextBlock)(target));
                    return;
                case 20:
                    this.canvasProgress = ((System.Windows.Controls.Canvas)(target));
                    this.canvasProgress.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.cavleftset_MouseLeftButtonDown);
                    return;
                case 21:
                    this.previewImage = ((System.Windows.Controls.Image)(target));
                    return;
                case 22:
                    this.Preview = ((System.Windows.Controls.Image)(target));
                    return;
                case 23:
                    this.Tooltip = ((App.PlayerControl)(target));
                    return;
                case 24:
                    this.MarkerCanvas = ((System.Windows.Controls.Canvas)(target));
                    this.MarkerCanvas.MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.cavtopnew_MouseDown);
                    return;
                case 25:
                    this.Header = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 26:
                    this.firstThumbnail = ((System.Windows.Controls.Image)(target));
                    this.firstThumbnail.MouseEnter += new System.Windows.Input.MouseEventHandler(this.btn_MouseEnter);
                    this.firstThumbnail.MouseLeave += new System.Windows.Input.MouseEventHandler(this.btn_MouseLeave);
                    this.firstThumbnail.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.image3_MouseLeftButtonDown);
                    return;
                case 27:
                    this.secondThumbnail = ((System.Windows.Controls.Image)(target));
                    this.secondThumbnail.MouseLeave += new System.Windows.Input.MouseEventHandler(this.btn_MouseLeave);
                    this.secondThumbnail.MouseEnter += new System.Windows.Input.MouseEventHandler(this.btn_MouseEnter);
                    this.secondThumbnail.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.image4_MouseLeftButtonDown);
                    return;
                case 28:
                    this.minimizeButton = ((System.Windows.Controls.Image)(target));
                    this.minimizeButton.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.closeMin1_MouseLeftButtonDown);
                    this.minimizeButton.MouseEnter += new System.Windows.Input.MouseEventHandler(this.btn_MouseEnter);
                    this.minimizeButton.MouseLeave += new System.Windows.Input.MouseEventHandler(this.btn_MouseLeave);
                    return;
                case 29:
                    this.maximizeButton = ((System.Windows.Controls.Image)(target));
                    this.maximizeButton.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.closeMax1_MouseLeftButtonDown);
                    this.maximizeButton.MouseEnter += new System.Windows.Input.MouseEventHandler(this.btn_MouseEnter);
                    this.maximizeButton.MouseLeave += new System.Windows.Input.MouseEventHandler(this.btn_MouseLeave);
                    return;
                case 30:
                    this.closeButton = ((System.Windows.Controls.Image)(target));
                    this.closeButton.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.closeCha1_MouseLeftButtonDown);
                    this.closeButton.MouseEnter += new System.Windows.Input.MouseEventHandler(this.btn_MouseEnter);
                    this.closeButton.MouseLeave += new System.Windows.Input.MouseEventHandler(this.btn_MouseLeave);
                    return;
                case 31:
                    this.Footer = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 32:
                    this.footerText = ((System.Windows.Controls.TextBlock)(target));
                    return;
                case 33:
                    this.textElapsed = ((System.Windows.Controls.TextBlock)(target));
                    return;
                case 34:
                    this.textTotal = ((System.Windows.Controls.TextBlock)(target));
                    this.textTotal.PreviewMouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.txtreg_PreviewMouseLeftButtonDown);
                    return;
                case 35:
                    this.DetailPanel = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 36:
                    this.detailImage = ((System.Windows.Controls.Image)(target));
                    return;
                case 37:
                    this.textStatus = ((System.Windows.Controls.TextBlock)(target));
                    return;
                case 38:
                    this.GuideLine = ((System.Windows.Shapes.Line)(target));
                    return;
                case 39:
                    this.ThumbBorder = ((System.Windows.Controls.Border)(target));
                    return;
                case 40:
                    this.PreviewImage = ((System.Windows.Controls.Image)(target));
                    this.PreviewImage.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.image1_MouseLeftButtonDown);
                    return;
                case 41:
                    this.Marker = ((App.BarMarker)(target));
                    this.Marker.AddHandler(System.Windows.Controls.Primitives.Thumb.DragDeltaEvent, new System.Windows.Controls.Primitives.DragDeltaEventHandler(this.slider_DragDelta));
                    this.Marker.AddHandler(System.Windows.Controls.Primitives.Thumb.DragStartedEvent, new System.Windows.Controls.Primitives.DragStartedEventHandler(this.slider_DragStarted));
                    this.Marker.AddHandler(System.Windows.Controls.Primitives.Thumb.DragCompletedEvent, new System.Windows.Controls.Primitives.DragCompletedEventHandler(this.slider_DragCompleted));
                    return;
                case 42:
                    this.statusText = ((System.Windows.Controls.TextBlock)(target));
                    return;
                case 43:
                    this.CenterCanvas = ((System.Windows.Controls.Canvas)(target));
                    return;
                case 44:
                    this.auxButton1 = ((System.Windows.Controls.Image)(target));
                    this.auxButton1.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.Image_MouseLeftButtonDown_4);
                    this.auxButton1.MouseLeave += new System.Windows.Input.MouseEventHandler(this.btn_MouseLeave);
                    this.auxButton1.MouseEnter += new System.Windows.Input.MouseEventHandler(this.btn_MouseEnter);
                    return;
                case 45:
                    this.logoImage = ((System.Windows.Controls.Image)(target));
                    this.logoImage.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.imgplay_MouseLeftButtonDown);
                    this.logoImage.MouseLeave += new System.Windows.Input.MouseEventHandler(this.btn_MouseLeave);
                    this.logoImage.MouseEnter += new System.Windows.Input.MouseEventHandler(this.btn_MouseEnter);
                    return;
                case 46:
                    this.auxButton2 = ((System.Windows.Controls.Image)(target));
                    this.auxButton2.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.Image_MouseLeftButtonDown_3);
                    this.auxButton2.MouseEnter += new System.Windows.Input.MouseEventHandler(this.btn_MouseEnter);
                    this.auxButton2.MouseLeave += new System.Windows.Input.MouseEventHandler(this.btn_MouseLeave);
                    return;
                case 47:
                    this.Sidebar = ((System.Windows.Controls.StackPanel)(target));
                    return;
                case 48:
                    this.expandButton = ((System.Windows.Controls.Image)(target));
                    this.expandButton.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.imgvol_MouseLeftButtonDown);
                    this.expandButton.MouseEnter += new System.Windows.Input.MouseEventHandler(this.btn_MouseEnter);
                    this.expandButton.MouseLeave += new System.Windows.Input.MouseEventHandler(this.btn_MouseLeave);
                    return;
                case 49:
                    this.zoomButton = ((System.Windows.Controls.Image)(target));
                    this.zoomButton.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.imgorder_MouseLeftButtonDown);
                    this.zoomButton.MouseLeave += new System.Windows.Input.MouseEventHandler(this.btn_MouseLeave);
                    this.zoomButton.MouseEnter += new System.Windows.Input.MouseEventHandler(this.btn_MouseEnter);
                    return;
                case 50:
                    this.Logo = ((System.Windows.Controls.Image)(target));
                    this.Logo.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.Image_MouseLeftButtonDown_1);
                    this.Logo.MouseLeave += new System.Windows.Input.MouseEventHandler(this.btn_MouseLeave);
                    this.Logo.MouseEnter += new System.Windows.Input.MouseEventHandler(this.btn_MouseEnter);
                    return;
                case 51:
                    this.searchButton = ((System.Windows.Controls.Image)(target));
                    this.searchButton.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.imgsearch_MouseLeftButtonDown);
                    this.searchButton.MouseEnter += new System.Windows.Input.MouseEventHandler(this.btn_MouseEnter);
                    this.searchButton.MouseLeave += new System.Windows.Input.MouseEventHandler(this.btn_MouseLeave);
                    return;
                case 52:
                    ((System.Windows.Controls.Image)(target)).MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.Image_MouseLeftButtonDown);
                    ((System.Windows.Controls.Image)(target)).MouseLeave += new System.Windows.Input.MouseEventHandler(this.btn_MouseLeave);
                    ((System.Windows.Controls.Image)(target)).MouseEnter += new System.Windows.Input.MouseEventHandler(this.btn_MouseEnter);
                    return;
                case 53:
                    this.Track = ((System.Windows.Controls.Border)(target));
                    return;
                case 54:
                    this.Icon = ((System.Windows.Controls.Image)(target));
                    return;
                case 55:
                    this.ViewportOffset = ((App.DetailsPanel)(target));
                    return;
                case 56:
                    this.TargetPosition = ((App.ImagePositionControl)(target));
                    return;
                case 57:
                    this.FooterBorder = ((System.Windows.Controls.Border)(target));
                    return;
                case 58:
                    this.bottomCanvas = ((System.Windows.Controls.Canvas)(target));
                    this.bottomCanvas.MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.canvas2_MouseDown);
                    return;
                case 59:
                    this.TopText = ((System.Windows.Controls.TextBlock)(target));
                    return;
                case 60:
                    this.MiddleText = ((System.Windows.Controls.TextBlock)(target));
                    this.MiddleText.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.weburl_MouseLeftButtonDown);
                    return;
                case 61:
                    this.BottomText = ((System.Windows.Controls.TextBlock)(target));
                    this.BottomText.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.weburl2_MouseLeftButtonDown);
                    return;
                case 62:
                    this.Overlay = ((System.Windows.Controls.Canvas)(target));
                    return;
                case 63:
                    this.carousel = ((App.CarouselControl)(target));
                    return;
                case 64:
                    this.dataStore = ((App.FooterPanelView)(target));
                    return;
                case 65:
                    this.sliderSeek = ((App.ColorPickerPanel)(target));
                    return;
                case 66:
                    this.buttonPlay = ((App.CoverRendererView)(target));
                    return;
                case 67:
                    this.Thumbnail = ((System.Windows.Controls.Image) (target));
                    return;
                }
            this._contentLoaded = true;
        }
        
        private void MarkInitialized() {
            this.isShuffleEnabled = true;
        }
        
        private void ShutdownPlayer() {
            this.commandBindings.ScheduleTagUpdate();
        }
    }
}
