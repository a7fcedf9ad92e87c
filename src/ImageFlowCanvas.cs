/*
 * Fills a canvas with small images picked at random from files in a data folder and drifts them up
 * and to the left on a 20 ms dispatcher timer. ConfigureAnimation must run first: it sets the
 * sizes and counts, takes a snapshot of the canvas size, loads the file list, creates the images
 * through AddImage and SetupImage, and starts the timer. Each tick moves every image by its own
 * speed factor, kept in its Tag, and resets an image's size, speed and position once it leaves the
 * bounds. StopAnimation and StartAnimation pause and resume the same timer without touching
 * positions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
namespace App
{
    class ImageFlowCanvas: Canvas
    {
        /// <summary>
        /// Snapshot of the control's Width and Height taken in ConfigureAnimation; the tick
        /// compares positions against these, not against the live size.
        /// </summary>
        double canvasWidth;
        double canvasHeight;
        /// <summary>
        /// Set only by ConfigureAnimation; until then each tick returns at once.
        /// </summary>
        bool isConfigured;
        Random random = new Random();
        List<Image> images = new List<Image>();
        /// <summary>
        /// These defaults are replaced by ConfigureAnimation with 6 images of 15 by 15 moving at
        /// speed 1 and step 1.
        /// </summary>
        int imageCount = 100;
        int speed = 2;
        double fallStep = 2;
        double imageWidth = 50;
        double imageHeight = 40;
        List<string> imageFiles = new List<string>();
        /// <summary>
        /// Gets two columns in ConfigureAnimation, an Image and an int; AddImage adds rows to it
        /// for some of the images.
        /// </summary>
        DataTable imageTable = new DataTable();
        SqliteHelper sqliteHelper = new SqliteHelper();
        string fromWindow = "";
        System.Windows.Threading.DispatcherTimer timer = new System.Windows.Threading.DispatcherTimer();
        public ImageFlowCanvas()
        {
        }
        public string FromWindow
        {
            get
            {
                return fromWindow;
            }
            set
            {
                fromWindow = value;
            }
        }
        public void ConfigureAnimation()
        {
            isConfigured = true;
            imageWidth = 15;
            imageHeight = 15;
            imageCount = 6;
            speed = 1;
            fallStep = 1;
            // Canvas Width and Height must be set explicitly before this call, because SetupImage
            // converts a fraction of Width to int and that conversion fails on the NaN an unset
            // Width gives.
            canvasWidth = (this).Width;
            canvasHeight = (this).Height;
            DataColumn e = new DataColumn();
            (e).ColumnName = EmbeddedStrings.ReadEmbeddedString(7056);
            (e).DataType = typeof(Image);
            ((imageTable).Columns).Add(e);
            e = new DataColumn();
            (e).ColumnName = EmbeddedStrings.ReadEmbeddedString(7061);
            (e).DataType = typeof(int);
            ((imageTable).Columns).Add(e);
            // If the folder has no files, no images are created and the timer is left stopped.
            LoadImages();
            if ((imageFiles).Count == 0)
            {
                return;
            }
            (timer).Interval = TimeSpan.FromMilliseconds(20);
            (timer).Tick -= new System.EventHandler(timer1_Tick);
            (timer).Tick += new System.EventHandler(timer1_Tick);
            StartAnimation();
        }
        public void StopAnimation()
        {
            (timer).Stop();
        }
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (!isConfigured)
            {
                return;
            }
            int l = 0;
            while (l <(images).Count)
            {
                Image m = ((images)[l]);
                double n = Canvas.GetLeft(m);
                double o = Canvas.GetTop(m);
                // The horizontal step is the Tag times a random 0 to 1 times speed: Tag 0.5,
                // random 0.6 and speed 1 move the image 0.3 left, while the vertical step is
                // always fallStep.
                double p = Convert.ToDouble((m).Tag) * (random.NextDouble());
                double q = p * speed;
                double s = 0;
                s = s + fallStep;
                double t = n - q;
                double u = o - s;
                // An image is recycled when its new left is at or past canvasHeight, its new top
                // is at or past canvasWidth, or its new top is at or above zero; with fallStep 1,
                // an image at top 1 reaches 0 and is recycled on that tick.
                if (t >= canvasHeight || u >= canvasWidth || u <= 0)
                {
                    double v = (this).Width;
                    double w = (this).Height;
                    // With the positive fallStep set by ConfigureAnimation this branch does not
                    // run; when it does, v becomes 0.
                    if (fallStep < 0)
                    {
                        v = ((this).Width) - v;
                    }
                    // random.Next(5, 11) yields 5 to 10, so the size scale is 0.5 to 1.0 and the
                    // new speed factor below is 0.8 to 1.0 times speed.
                    double x = Convert.ToDouble(random.Next(5, 11) / 10d);
                    (m).Width = Convert.ToDouble(imageWidth * x);
                    (m).Height = Convert.ToDouble(imageHeight * x);
                    double y = Convert.ToDouble(random.Next(8, 11) / 10d) * speed;
                    (m).Tag = y;
                    // The recycled image restarts with its top at the control's Width and its left
                    // at its Height.
                    u = v;
                    t = w;
                }
                Canvas.SetLeft(m, t);
                Canvas.SetTop(m, u);
                l++;
            }
        }
        public void StartAnimation()
        {
            (timer).Start();
        }
        void LoadImages()
        {
            // Every file in the folder is taken, whatever its type; DirectoryInfo.GetFiles throws
            // if the folder is missing.
            string e = AppSettings.DataDirectory + EmbeddedStrings.ReadEmbeddedString(7080);
            DirectoryInfo l = new DirectoryInfo(e);
            FileInfo[] m = (l).GetFiles();
            foreach (FileInfo n in m)
            {
                (imageFiles).Add((n).FullName);
            }
            if ((imageFiles).Count == 0)
            {
                return;
            }
            for (int o = 0; o < imageCount; o++)
            {
                AddImage(o);
            }
        }
        void AddImage(int index)
        {
            Image m = new Image();
            SetupImage(m, index);
            (images).Add(m);
            int p = ((this).Children).Add(m);
            double l = random.NextDouble();
            // About 40% of images get a row pairing the image with a whole number from 0 to 360.
            if (l < 0.4)
            {
                int n = Convert.ToInt32(random.NextDouble() * 360);
                DataRow o = ((imageTable).NewRow());
                (o)[EmbeddedStrings.ReadEmbeddedString(7056)] = m;
                (o)[EmbeddedStrings.ReadEmbeddedString(7061)] = n;
                ((imageTable).Rows).Add(o);
            }
        }
        void SetupImage(Image image, int index)
        {
            (image).SetValue(RenderOptions.BitmapScalingModeProperty, BitmapScalingMode.LowQuality);
            (image).IsHitTestVisible = false;
            (image).Stretch = Stretch.Uniform;
            (image).Name = EmbeddedStrings.ReadEmbeddedString(7064) + index.ToString();
            (image).Source = GetRandomImageSource();
            // Images start along a diagonal: top is index times an eighth of Width, and left is
            // that divided by cos 45°, about 1.414 times it. With Width 160 and index 3, top is 60
            // and left rounds to 85; index 0 starts at 0,0 and is recycled on the first tick.
            int e = Convert.ToInt32(index * ((this).Width / 8d));
            int l = Convert.ToInt32(e / Math.Cos(Math.PI / 4));
            double m = Convert.ToDouble(random.Next(5, 11) / 10d);
            (image).Width = Convert.ToDouble(imageWidth * m);
            (image).Height = Convert.ToDouble(imageHeight * m);
            // The initial speed factor ranges from 0.1 to 1.0 times speed, wider than the 0.8 to
            // 1.0 given on recycling.
            double n = Convert.ToDouble(random.Next(1, 11) / 10d) * speed;
            (image).Tag = n;
            Canvas.SetTop(image, e);
            Canvas.SetLeft(image, l);
        }
        System.Windows.Media.ImageSource GetRandomImageSource()
        {
            // The index is drawn before the empty check; Random.Next(0, 0) returns 0, and an empty
            // list then yields null.
            int e = random.Next(0, (imageFiles).Count);
            if ((imageFiles).Count == 0)
            {
                return null;
            }
            string l = (imageFiles)[e];
            System.Windows.Media.ImageSource m;
            try
            {
                // The file is read fully into memory and closed before decoding, so the bitmap
                // reads from a MemoryStream and the file is not held open.
                using (FileStream n = new System.IO.FileStream(l, FileMode.Open, FileAccess.Read))
                {
                    byte[] o = new byte[n.Length];
                    int u = n.Read(o, 0, o.Length);
                    (n).Close();
                    System.IO.MemoryStream p = new System.IO.MemoryStream(o);
                    BitmapImage q = new System.Windows.Media.Imaging.BitmapImage();
                    (q).BeginInit();
                    (q).StreamSource = p;
                    (q).EndInit();
                    m = q;
                }
            }
            catch
            {
                // Any read or decode failure leaves the image without a source instead of
                // throwing.
                m = null;
            }
            return m;
        }
        /// <summary>
        /// Adds one more Tick subscription on each call without removing first; after
        /// ConfigureAnimation this makes every tick run the handler twice.
        /// </summary>
        public void BindTimerTick()
        {
            ((timer).Tick) += new System.EventHandler(timer1_Tick);
        }
    }
}
