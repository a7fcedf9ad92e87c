/*
 * Recomputes the sizes and positions of the window's canvas elements from the window's own Height
 * and Width, then paints one background image split across two areas. UpdateLayout first derives
 * Plot from the window size minus the frame border. It then chains sizes: MarkerCanvas from Plot,
 * ContentCanvas from Plot and FooterBorder, ChartScroller from ContentCanvas, and thumbnailPanel
 * from ChartScroller, so the order of assignments matters. Near the end it calls LoadBackground
 * with pageName, once Plot has its size. Both methods log exceptions through errorLog instead of
 * rethrowing them.
 */
namespace App
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;

    public partial class MainWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector
    {
        public new void UpdateLayout()
        {
            try {
                // Only the top and left border thicknesses are read and doubled, one per side; for
                // example, a window 600 high with a top border of 5 gives a Plot height of 590.
                this.Plot.Height = (this.Height
                            - (this.Frame.BorderThickness.Top * 2));
                this.Plot.Width = (this.Width
                            - (this.Frame.BorderThickness.Left * 2));
                this.MarkerCanvas.Height = this.Plot.Height;
                this.GuideLine.Y2 = this.MarkerCanvas.Height;
                this.Track.Height = this.MarkerCanvas.Height;
                Canvas.SetTop(this.Track, 0);
                // Header sits 2 units above the Plot bottom, and Footer is stacked directly above
                // Header.
                Canvas.SetTop(this.Header, (this.Plot.Height
                            - this.Header.Height - 2));
                Canvas.SetLeft(this.Header, 0);
                Canvas.SetTop(this.Footer, (this.Plot.Height
                            - this.Header.Height - this.Footer.Height));
                Canvas.SetLeft(this.Footer, 0);
                Canvas.SetTop(this.Sidebar, (this.Plot.Height
                            - this.Sidebar.Height));
                Canvas.SetTop(this.CenterCanvas, ((this.Plot.Height
                            - this.CenterCanvas.Height)
                            / 2));
                this.FooterBorder.Height = this.MarkerCanvas.Height;
                Canvas.SetLeft(this.FooterBorder, (this.Plot.Width
                            - this.FooterBorder.Width - 1));
                // Marker reaches from its current top to 10 units above the Plot bottom, and
                // UpdateMarker then receives the slider value truncated to a long.
                this.Marker.Height = (this.Plot.Height
                            - Canvas.GetTop(this.Marker) - 10);
                this.UpdateMarker((long)this.Marker.Slider.Value);
                this.Divider.Width = (this.Plot.Width
                            - Canvas.GetLeft(this.Divider) - this.FooterBorder.Width);
                this.ContentCanvas.Height = (this.Plot.Height
                            - Canvas.GetTop(this.ContentCanvas) - 1);
                this.ContentCanvas.Width = (this.Plot.Width
                            - Canvas.GetLeft(this.ContentCanvas) - this.FooterBorder.Width);
                this.ChartScroller.Height = (this.ContentCanvas.Height - 1);
                this.ChartScroller.Width = (this.ContentCanvas.Width
                            - Canvas.GetLeft(this.ChartScroller));
                this.thumbnailPanel.Height = (this.ChartScroller.Height - 18);
                // sx is the three text blocks' combined height plus 30 spare. ActualHeight and
                // ActualWidth are values from the last layout pass, not values set in this method.
                // The blocks are centred vertically on Plot, with 10-unit gaps, and centred
                // horizontally within the FooterBorder width, shifted 2 to the left.
                double sx = (this.TopText.ActualHeight
                            + this.MiddleText.ActualHeight
                            + this.BottomText.ActualHeight + 30);
                Canvas.SetTop(this.TopText, ((this.Plot.Height - sx)
                            / 2));
                Canvas.SetLeft(this.TopText, ((this.FooterBorder.Width - this.TopText.ActualWidth)
                            / 2 - 2));
                Canvas.SetTop(this.MiddleText, (Canvas.GetTop(this.TopText)
                            + 10 + this.TopText.ActualHeight));
                Canvas.SetLeft(this.MiddleText, ((this.FooterBorder.Width - this.MiddleText.ActualWidth)
                            / 2 - 2));
                Canvas.SetTop(this.BottomText, (Canvas.GetTop(this.MiddleText)
                            + 10 + this.MiddleText.ActualHeight));
                Canvas.SetLeft(this.BottomText, ((this.FooterBorder.Width - this.BottomText.ActualWidth)
                            / 2 - 2));
                this.Icon.Height = (this.Plot.Height / 2);
                // The Icon starts at left 20 with width equal to the Track's left offset minus 20,
                // so its right edge meets the Track's left edge.
                this.Icon.Width = (Canvas.GetLeft(this.Track) - 20);
                Canvas.SetTop(this.Icon, ((this.Plot.Height
                            - this.Icon.Height)
                            / 2));
                Canvas.SetLeft(this.Icon, 20);
                this.Highlight.Height = (this.ContentCanvas.Height - 1);
                this.Highlight.Background = this.brushText;
                Canvas.SetTop(this.LegendStack, (this.TitleText.Height + 5));
                // ll scales fixed heights against a reference of 612; for example, a panel height
                // of 306 gives ll 0.5, so LegendStack is 200 high at top 120 and HeaderLabel is 70
                // high.
                double ll = (this.thumbnailPanel.Height / 612D);
                this.LegendStack.Height = (ll * 400D);
                Canvas.SetTop(this.LegendStack, (240D * ll));
                this.HeaderLabel.Height = (140D * ll);
                this.DetailText.Height = (60D * ll);
                this.BodyText.Height = (46D * ll);
                this.DetailLabel.Height = (56D * ll);
                // TitleText takes whatever Highlight height remains after LegendStack and a gap of
                // 10.
                this.TitleText.Height = (this.Highlight.Height
                            - this.LegendStack.Height - 10);
                this.Preview.Visibility = System.Windows.Visibility.Hidden;
                double x = 0;
                int i = 0;
                for (; (i < this.thumbnailPanel.Children.Count); i = (i + 1)) {
                    PageElement panel = this.thumbnailPanel.Children[i] as PageElement;
                    panel.Height = this.thumbnailPanel.Height;
                    panel.UpdateLayout();
                    // Next(1, 5) returns 1 to 4, so about one iteration in four calls
                    // PumpAtPriority.
                    if ((this.random.Next(1, 5)
                                == 3))
                    {
                        MainApplication.PumpAtPriority();
                    }
                    // x adds itemHeight once per child, giving the total extent that is compared
                    // against the scroller width below.
                    x = (x + this.itemHeight);
                }
                this.LoadBackground(this.pageName);
                if (this.cacheEnabled)
                {
                    // Thumbnail is moved to the Logo's origin, translated into window coordinates.
                    Point p = this.Logo.TranslatePoint(new System.Windows.Point(0, 0), this);
                    Canvas.SetTop(this.Thumbnail, p.Y);
                    Canvas.SetLeft(this.Thumbnail, p.X);
                }
                // ChartCanvas is widened to fill the scroller only when the items' total falls
                // short; otherwise its width is left unchanged.
                if (x < this.ChartScroller.Width)
                {
                    this.ChartCanvas.Width = this.ChartScroller.Width;
                }
            }
            catch (System.Exception ex) {
                // An exception skips all remaining steps, but the assignments already made stay in
                // place.
                this.errorLog.Log(ex);
            }
        }

        /// <summary>
        /// Builds one BitmapImage from an embedded string prefix plus Path and shares it between
        /// MarkerCanvas and Overlay through two ImageBrushes.
        /// </summary>
        private void LoadBackground(string Path)
        {
            try {
                BitmapImage cover = new BitmapImage();
                cover.BeginInit();
                cover.UriSource = new System.Uri(EmbeddedStrings.ReadEmbeddedString(2265) + Path);
                cover.EndInit();
                System.Windows.Media.ImageBrush panel1 = new System.Windows.Media.ImageBrush(cover);
                // The Viewbox values are fractions of the image: this brush shows the top 0.2967
                // of its height, and the next brush shows the remaining 0.7033. Together the two
                // cover the whole image without overlap, and each is stretched over its element's
                // full viewport.
                panel1.Viewbox = new System.Windows.Rect(0, 0, 1, 0.2966666666666667);
                panel1.ViewboxUnits = System.Windows.Media.BrushMappingMode.RelativeToBoundingBox;
                panel1.Viewport = new System.Windows.Rect(0, 0, 1, 1);
                this.MarkerCanvas.Background = panel1;
                System.Windows.Media.ImageBrush panel2 = new System.Windows.Media.ImageBrush(cover);
                panel2.Viewbox = new System.Windows.Rect(0, 0.2966666666666667, 1, 0.7033333333333334);
                panel2.ViewboxUnits = System.Windows.Media.BrushMappingMode.RelativeToBoundingBox;
                panel2.Viewport = new System.Windows.Rect(0, 0, 1, 1);
                this.Overlay.Background = panel2;
                // Overlay fills the Plot to the right of MarkerCanvas, starting at MarkerCanvas's
                // width.
                this.Overlay.Height = this.Plot.Height;
                this.Overlay.Width = (this.Plot.Width - this.MarkerCanvas.Width);
                Canvas.SetTop(this.Overlay, 0);
                Canvas.SetLeft(this.Overlay, this.MarkerCanvas.Width);
            }
            catch (System.Exception ex) {
                this.errorLog.Log(ex);
            }
        }
    }
}
