/*
 * Builds a fan of seven clickable icon items around a central play image and pulls them back in
 * again. BuildItems clears any earlier items and creates each one through Checkcenter, which
 * places it on a half circle and hands it to the Animator with an offset that grows by 100 per
 * item. RepositionItems later sends every item back toward the bottom centre, but only once enough
 * time has passed since the last build. The _isSize flag switches between these two calls, so each
 * one runs only once in a row. Hovering an item swaps its image, and clicking it raises
 * ButtonClick with the item's number.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Media.Animation;

namespace App
{
public partial class CarouselControl2 : System.Windows.Controls.UserControl
{
    private double _anger;
    /// <summary>
    /// True between a completed BuildItems and the next RepositionItems; each method checks it and
    /// returns early if the other has not run.
    /// </summary>
    private bool _isSize=false;
    /// <summary>
    /// Set at the end of BuildItems; RepositionItems measures elapsed time from here.
    /// </summary>
    private DateTime _lasttime;
    private int cl = 0;
    public bool AutoPlay = false;
    /// <summary>
    /// Number of items; with 7 the angular step is 180 / 6 = 30 degrees.
    /// </summary>
    int _cnt=7;  
    /// <summary>
    /// btncont is the item number, 1 to 7, taken from the clicked canvas name; sender is that
    /// canvas.
    /// </summary>
    public delegate void ButtonClickHandler(int btncont,object sender);
    public event ButtonClickHandler ButtonClick;

    ActivationChecker util=new ActivationChecker();

    double width = 60;
    int _duration = 200;
    Animator mo = new Animator();
    private DropShadowEffect effpic = new DropShadowEffect();
   private DropShadowEffect effpicm = new DropShadowEffect();
    public CarouselControl2()
    {
        InitializeComponent();
    }
    /// <summary>
    /// Image names kept from SetItemImage so that BuildItems rebuilds items 4 and 2 with them; an
    /// empty string selects a default.
    /// </summary>
    private string pic_1 = "";
    private string pic_2 = "";

    private Color _ShowColor;
    public Color ShowColor 
    {
        set { _ShowColor = value; }
        get { return _ShowColor; }
    }
  
    Brush _brushup;
    public bool IsHighlighted = false;

    private void UserControl_Loaded(object sender, RoutedEventArgs e)
    {
        // Centres PlayImage and RingEllipse horizontally and sits them 10 pixels above the bottom
        // edge.
        Canvas.SetLeft(PlayImage, (this.ActualWidth - PlayImage.ActualWidth) / 2);
        Canvas.SetTop(PlayImage, this.ActualHeight - PlayImage.ActualHeight - 10);
        Canvas.SetLeft(RingEllipse, (this.ActualWidth - RingEllipse.ActualWidth) / 2);
        Canvas.SetTop(RingEllipse, this.ActualHeight - RingEllipse.ActualHeight - 10);

        _anger = 180.0 / (_cnt - 1);
        mo.ScaleIn(this, this, 200, new Point(0.5, 5.0 / 6.0), 0, 1);
        _brushup = util.CreateBrush(EmbeddedStrings.ReadEmbeddedString(14848));
        effpic.ShadowDepth = 10;
        effpic.BlurRadius = 1;
        effpicm.ShadowDepth = 10;
        effpicm.BlurRadius = 0;
        effpicm.Color = this.ShowColor;
        PlayImage.Effect = effpicm;
        // Sizes the spinner to 80% of the control's width and its full height, then centres it on
        // PlayImage. For example, a spinner 80 wide around a 40-wide image starts 20 pixels to its
        // left.
        if (!AppSettings.IsListToggle)
        {
            SpinnerIndicator.Width = this.ActualWidth * 0.8;
            SpinnerIndicator.Height = this.ActualHeight * 1;
            // Lays the new size out now, so ActualWidth and ActualHeight below (and in Start) hold it.
            SpinnerIndicator.UpdateLayout();
            Canvas.SetLeft(SpinnerIndicator, Canvas.GetLeft(PlayImage) - (SpinnerIndicator.ActualWidth - PlayImage.ActualWidth) / 2);
            Canvas.SetTop(SpinnerIndicator, Canvas.GetTop(PlayImage) - (SpinnerIndicator.ActualHeight - PlayImage.ActualHeight) / 2);
            SpinnerIndicator.Start();
        }
    }

 
    public void BuildItems()
    {
        // Items are already out; a second build before RepositionItems would only repeat the work.
        if (_isSize)
        {
            return;
        }
        int i = 0;
        // Removes every child whose name contains the item marker; the i-- keeps the index on the
        // element that slid into the removed slot.
        while (i < ItemsCanvas.Children.Count)
        {
            if (((FrameworkElement)ItemsCanvas.Children[i]).Name.Contains(EmbeddedStrings.ReadEmbeddedString(14867)))
            {
                ItemsCanvas.Children.RemoveAt(i);
                i--;
            }
            i++;
        }
        ItemsCanvas.Background = _brushup;
        // Restarts the per-item offset at 0, so the seven items get 0, 100, ..., 600.
        cl = 0;
        Checkcenter(EmbeddedStrings.ReadEmbeddedString(14876), BitmapFactory.GetText(EmbeddedStrings.ReadEmbeddedString(14897)), 1);
        if (pic_2 == "")
        {
            Checkcenter(EmbeddedStrings.ReadEmbeddedString(5065), BitmapFactory.GetText(EmbeddedStrings.ReadEmbeddedString(14916)), 2);
        }
        else
        {
            Checkcenter(pic_2, BitmapFactory.GetText(EmbeddedStrings.ReadEmbeddedString(14916)), 2);
        }
        Checkcenter(EmbeddedStrings.ReadEmbeddedString(14935), BitmapFactory.GetText(EmbeddedStrings.ReadEmbeddedString(14956)), 3);
        string st = pic_1;
        if (pic_1 == "")
        {
            st = EmbeddedStrings.ReadEmbeddedString(4810);
        }
        // Only the first MainWindow is checked. IsPlaying is tested after IsLocked, so a playing
        // window overrides the locked image.
        for (int i1 = 0; i1 < Application.Current.Windows.Count; i1++)
        {
            if (Application.Current.Windows[i1].GetType() == typeof(MainWindow))
            {
                MainWindow win = Application.Current.Windows[i1] as MainWindow;
                if (win.IsLocked)
                {
                    st = EmbeddedStrings.ReadEmbeddedString(4831);
                }
                if (win.IsPlaying)
                {
                    st = pic_1;
                    if (pic_1 == "")
                    {
                        st = EmbeddedStrings.ReadEmbeddedString(4810);
                    }
                }
                break;
            }
        }
        Checkcenter(st, BitmapFactory.GetText(EmbeddedStrings.ReadEmbeddedString(14975)), 4);
        Checkcenter(EmbeddedStrings.ReadEmbeddedString(14988), BitmapFactory.GetText(EmbeddedStrings.ReadEmbeddedString(15009)), 5);
        Checkcenter(EmbeddedStrings.ReadEmbeddedString(15028), BitmapFactory.GetText(EmbeddedStrings.ReadEmbeddedString(15049)), 6);
        Checkcenter(EmbeddedStrings.ReadEmbeddedString(15068), BitmapFactory.GetText(EmbeddedStrings.ReadEmbeddedString(15089)), 7);
        _isSize = true;
        _lasttime = DateTime.Now;
    }

    private void Checkcenter(string ss, string tt, int te)
    {
        // a is the item's angle from straight up: te 1 gives 0, te 4 gives 90. te 7 is pinned to
        // exactly 180 so the last item lands directly on the end of the arc.
        _anger = 180.0 / (_cnt - 1);
        double a = _anger * (te - 1);
        if (te == _cnt)
        {
            a = 180;
        }
        Canvas can = new Canvas();
        can.Width = 26;
        can.Height = 26;
        // The click handler parses the text after the first '_' in this name as the item number,
        // so the marker must put te there.
        can.Name = EmbeddedStrings.ReadEmbeddedString(14867) + te;
        can.ToolTip = tt;
        can.Cursor = Cursors.Hand;
        // The Tag keeps the image name up to its first '.', and the hover handlers build their
        // alternate names from it.
        string[] ar = ss.Split('.');
        Image img = new Image();
        img.Width = 26;
        img.Tag = ar[0];
        img.Height = 26;
        img.Stretch = Stretch.Uniform;
        img.Source = util.CreateImage(ss);
        Canvas.SetLeft(img, 0);
        Canvas.SetTop(img, 0);
        can.Children.Add(img);
        can.MouseLeftButtonDown += new MouseButtonEventHandler(cavitem_MouseLeftButtonDown);
        can.MouseEnter += new MouseEventHandler(cavitem_MouseEnter);
        can.MouseLeave += new MouseEventHandler(cavitem_MouseLeave);
        ItemsCanvas.Children.Add(can);
        // Lays the new item out now, so its ActualWidth and ActualHeight below are 26, not 0.
        can.UpdateLayout();
        Panel.SetZIndex(can, 10);
        // px, py put the item at the bottom centre. pt is its offset on a radius-60 arc plus 21,
        // which is half of 26 plus 8. With a = 0, pt is (0, 81), so the item goes 81 up; with a =
        // 90 it is (60, 21), so it goes 60 left.
        double px = this.ActualWidth / 2 - can.ActualWidth / 2;
        double py = this.ActualHeight - can.ActualHeight - 10;
        Point pt = new Point(width * Math.Sin(a * Math.PI / 180), width * Math.Cos(a * Math.PI / 180) + can.ActualHeight / 2 + 8);

        // Starts the item far off the visible area until SetToPosition places it.
        Canvas.SetLeft(can, -9999);
        Canvas.SetTop(can, -9999);
        mo.SetToPosition(px, px - pt.X, py, py - pt.Y, can, _duration, cl);
        cl += 100;
    }
    void cavitem_MouseLeave(object sender, MouseEventArgs e)
    {
        Canvas cv = sender as Canvas;
        Image img = cv.Children[0] as Image;
        string s = img.Tag.ToString();
        // Restores the image by appending a fixed suffix to the stored Tag.
        img.Source = util.CreateImage(s + EmbeddedStrings.ReadEmbeddedString(6976));

    }

    void cavitem_MouseEnter(object sender, MouseEventArgs e)
    {
        Canvas cv = sender as Canvas;
        Image img = cv.Children[0] as Image;
        string s = img.Tag.ToString();
        // Drops the Tag's last character and appends a different suffix to get the hover image.
        string s1 = s.Substring(0, s.Length - 1) + EmbeddedStrings.ReadEmbeddedString(15108);
        img.Source = util.CreateImage(s1);
    }

    void cavitem_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        Canvas cv = sender as Canvas;
        string st = cv.Name;
        string[] ar = st.Split('_');
        // A handler must be attached to ButtonClick before any item can be clicked.
        ButtonClick(int.Parse(ar[1]), sender);
    }
    public void SetItemImage(int i,string bname)
    {
       
        // Indexes ItemsCanvas children at i + 2, so the caller's i is offset from the child
        // position. i of 4 and 2 are remembered for the next rebuild.
        Canvas canvas = ItemsCanvas.Children[i + 2] as Canvas;
        Image img = canvas.Children[0] as Image;
        img.Source = util.CreateImage(bname);
        string[] ar = bname.Split('.');
        img.Tag = ar[0];
        if (i == 4)
        {
            pic_1 = bname;
        }
        if (i == 2)
        {
            pic_2 = bname;
        }     
    }
    public void SetPlayingState(bool isb)
    {
        string st = EmbeddedStrings.ReadEmbeddedString(15119);
        // Adds at most one overlay image to child 3 and removes it only when exactly two children
        // are present, so repeated calls with the same value change nothing.
        if (isb)
        {
            Canvas cv = ItemsCanvas.Children[3] as Canvas;
            if (cv.Children.Count == 1)
            {
                Image img = new Image();
                img.Width = 26;
                img.Height = 26;
                // The overlay is not hit-testable, so clicks and hovers still reach the item
                // canvas beneath it.
                img.IsHitTestVisible = false;
                img.Source = util.CreateImage(EmbeddedStrings.ReadEmbeddedString(15138));
                img.Name = st;
                Panel.SetZIndex(img, 99999);
                int ss = cv.Children.Add(img);
            }
        }
        else
        {
            Canvas cv = ItemsCanvas.Children[3] as Canvas;
            if (cv.Children.Count == 2)
            {
                cv.Children.RemoveAt(1);
            }
        }
    }


    public void RepositionItems()
    {
        if (!_isSize)
        {
            return;
        }
        double cc = 0;
        TimeSpan ts = new TimeSpan();
        ts = DateTime.Now - _lasttime;
        cc = ts.TotalMilliseconds;
        // Ignores calls for 100 * (7 - 1) = 600 ms after a build, the same span as the largest
        // item offset.
        if (cc < 100 * (_cnt - 1))
        {
            return;
        }
        else
        {
            _anger = 180.0 / (_cnt - 1);
            cl = 0;
            ItemsCanvas.Background = Brushes.Transparent;
            for (int k = 0; k < ItemsCanvas.Children.Count; k++)
            {
                FrameworkElement can = ItemsCanvas.Children[k] as FrameworkElement;
                if (can.Name.Contains(EmbeddedStrings.ReadEmbeddedString(14867)))
                {
                    Canvas cv = can as Canvas;
                    // Target is horizontally centred, with the item's centre 30 pixels above the
                    // bottom; each item moves from its current Canvas position.
                    double px = this.ActualWidth / 2 - cv.ActualWidth / 2;
                    double py = this.ActualHeight - 30 - cv.ActualHeight / 2;
                    mo.SetToPosition(Canvas.GetLeft(cv), px, Canvas.GetTop(cv), py, cv, _duration, cl);
                    cl += 100;
                }
                _isSize = false;
             }
        }
        
    }


    private void image1_MouseEnter(object sender, MouseEventArgs e)
    {
        BuildItems();
    }

    private void cavmain_MouseDown(object sender, MouseButtonEventArgs e)
    {
        // Presses on PlayImage or on the element with the embedded name are left alone; anywhere
        // else drags the window.
        if (e.OriginalSource == PlayImage || ((FrameworkElement)e.OriginalSource).Name == EmbeddedStrings.ReadEmbeddedString(4799))
        {
            return;
        }
        util.DragMoveWindow(util.GetParentWindow(this));
    }


    private void cavmain_MouseLeave(object sender, MouseEventArgs e)
    {
       MainWindow a = util.GetParentWindow(this) as MainWindow;
        if (a == null)
        {
            return;
        }
        // While the volume popup is visible the items stay out when the pointer leaves.
        if ((int)a.dataStore.Visibility ==0 )
        {
            return;
        }
        // Items are pulled back unless the pointer has moved directly onto a PlaytypeSelector; no
        // element under the pointer also pulls them back.
        FrameworkElement fe=Mouse.DirectlyOver as FrameworkElement;
        if (fe==null )
        {
            RepositionItems();
            return;
        }
        if (fe.GetType() != typeof(PlaytypeSelector))
        {
            RepositionItems();
        }
    


    }

    private void imgplay_MouseDown(object sender, MouseButtonEventArgs e)
    {
        util.DragMoveWindow(util.GetParentWindow(this));
    }
}
}
