/*
 * Code-behind for a WPF window that opens another MainWindow on a button click and shows message
 * boxes when some elements are clicked. The markup loaded by InitializeComponent links element
 * events to the handlers here by name. Most handlers have empty bodies, so their events reach them
 * and nothing further happens. The ones that act each pass a fixed numeric id to
 * EmbeddedStrings.ReadEmbeddedString and show the returned text.
 */
namespace App {
    
    
    public partial class MainWindow2 : System.Windows.Window {
        
        /// <summary>
        /// The new modifier hides the inherited Window.Title property with a plain field. Assigning
        /// it through a MainWindow2 reference sets only this field. Code that holds the object as a
        /// Window still reads and writes the base property.
        /// </summary>
        public new string Title = "";
        
        public MainWindow2() {
            // Loads the window's markup and hooks up its named elements and event handlers. Any
            // constructor code that touches those elements has to come after this call.
            InitializeComponent();
        }
        
        private void Window_Loaded(object sender, System.Windows.RoutedEventArgs e) {
        }
        
        private void Rectangle_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            // MessageBox.Show opens a modal box and blocks this handler until the user closes it.
            // The text comes from EmbeddedStrings by numeric id, so changing the message means
            // changing the stored string for that id.
            System.Windows.MessageBoxResult l = System.Windows.MessageBox.Show(EmbeddedStrings.ReadEmbeddedString(14468));
        }
        
        private void slider1_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
        }
        
        private void Ellipse_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e) {
        }
        
        private void Border_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            // Same pattern as the rectangle handler, but with its own id. MouseLeftButtonDown is a
            // bubbling event, so a press inside a child element can also reach this border.
            System.Windows.MessageBoxResult l = System.Windows.MessageBox.Show(EmbeddedStrings.ReadEmbeddedString(14471));
        }
        
        private void PART_Track_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            // Runs on a press over the element named PART_Track and shows the string stored under
            // its own id.
            System.Windows.MessageBoxResult l = System.Windows.MessageBox.Show(EmbeddedStrings.ReadEmbeddedString(14474));
        }
        
        private void Grid_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            // The grid's press and release are handled separately. One full click on the grid can
            // therefore open two boxes in turn, each reading a different id.
            System.Windows.MessageBoxResult m = System.Windows.MessageBox.Show(EmbeddedStrings.ReadEmbeddedString(14477));
        }
        
        private void Grid_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            System.Windows.MessageBoxResult m = System.Windows.MessageBox.Show(EmbeddedStrings.ReadEmbeddedString(14480));
        }
        
        private void textBlock1_DragDelta(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e) {
        }
        
        private void button1_Click(object sender, System.Windows.RoutedEventArgs e) {
            // A new MainWindow is created on every click. Show is non-modal and returns at once,
            // so repeated clicks open further windows while this one stays open.
            MainWindow l = new MainWindow();
            l.Show();
        }
        
        private void cavmain_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
        }
        
        private void cavmain_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
        }
        
        private void txtptimes_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
        }
        
        private void cavleftset_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
        }
        
        /// <summary>
        /// Takes MouseEventArgs rather than MouseButtonEventArgs because MouseEnter and MouseLeave
        /// carry no button state.
        /// </summary>
        private void btn_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e) {
        }
        
        private void btn_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e) {
        }
        
        private void image3_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
        }
        
        private void closeMin1_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
        }
        
        private void closeMax1_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
        }
        
        private void txtreg_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
        }
        
        private void image1_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
        }
        
        /// <summary>
        /// DragStarted, DragCompleted and DragDelta use the Thumb drag argument types. They fit
        /// elements that raise those events, such as a slider's thumb.
        /// </summary>
        private void slider_DragStarted(object sender, System.Windows.Controls.Primitives.DragStartedEventArgs e) {
        }
        
        private void slider_DragCompleted(object sender, System.Windows.Controls.Primitives.DragCompletedEventArgs e) {
        }
        
        private void slider_DragDelta(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e) {
        }
        
        private void Image_MouseLeftButtonDown_4(object sender, System.Windows.Input.MouseButtonEventArgs e) {
        }
        
        private void imgplay_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
        }
        
        private void Image_MouseLeftButtonDown_3(object sender, System.Windows.Input.MouseButtonEventArgs e) {
        }
        
        private void imgvol_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
        }
        
        private void imgorder_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
        }
        
        private void imgsearch_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
        }
        
        private void Image_MouseLeftButtonDown_1(object sender, System.Windows.Input.MouseButtonEventArgs e) {
        }
        
        private void Image_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
        }
        
        /// <summary>
        /// ScrollChangedEventArgs reports offset, extent and viewport changes each time the scroll
        /// viewer's content moves or resizes.
        /// </summary>
        private void scrollViewer1_ScrollChanged(object sender, System.Windows.Controls.ScrollChangedEventArgs e) {
        }
        
        private void image4_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
        }
        
        private void closeCha1_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
        }
        
        private void weburl_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
        }
        
        private void cavtopnew_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
        }
        
        private void canvas2_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
        }
        
        private void weburl2_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
        }
    }
}
