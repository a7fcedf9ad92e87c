/*
 * Runs a screen-saver style animation on a WPF canvas. Start reads the image files from a folder
 * under the data directory, creates a set number of small Image children near the centre, and
 * starts a 15 ms DispatcherTimer. Each tick moves every image outward along an angle kept at the
 * end of its Name, at a random fraction of the speed kept in its Tag. An image that crosses the
 * bounds captured at Start is respawned near the centre with a new size, speed and angle, so the
 * images stream out without end. Start needs the canvas already laid out, since placement and
 * bounds come from ActualWidth and ActualHeight.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.IO;
using System.Collections.Generic;
using System.Windows.Media;
using System.Data;
using System.Windows.Media.Imaging;
using System.Threading;
using System.Windows.Controls.Primitives;
using System.Data.SQLite;
using System.Windows.Threading;
using System.Runtime.InteropServices;

namespace App
{
    class CarouselCanvas : Canvas
    {
        int startingRotationSpeed;
        DateTime initTime; //Current Time Of Init
        double canvasWidth; //Canvas ActualWidth
        double canvasHeight; //Canvas ActualHeight
        bool isRunning = false; //Is it running?
        bool isStopping = false;
        bool isStarting = false;
        Random random = new Random(); //My Random Number Generator
        /// <summary>
        /// Images are added here and to Children in the same order, and the tick uses each one's
        /// position in this list when it renames it on respawn.
        /// </summary>
        List<Image> images = new List<Image>(); //The list of images in the array
        int imageCount = 100; //The amount of Images to display at once
        int speedScale = 2;
        /// <summary>
        /// Only the sign is read: a negative value mirrors the respawn X across the canvas width.
        /// </summary>
        double velocity = 2; //The initial velocity, either positive or negative.
        double maxRandomVelocity = 0.5;
        /// <summary>
        /// Multiplies a size factor of 0.5 to 1.0; Start sets 15, giving images 7.5 to 15 units
        /// wide and high.
        /// </summary>
        double scaleX = 10; //Scale X Multiplier
        double scaleY = 10; //Scale Y Multiplier
        int imageThickness = 1;
        List<String> files = new List<string>();
        DataTable table = new DataTable();
        SqliteHelper sqlite = new SqliteHelper();
        String fromWindow = "";
        private DispatcherTimer timer = new DispatcherTimer();
        String spareText = "";

        public String FromWindow
        {
            get { return fromWindow; }
            set { fromWindow = value; }
        }

        public void Start() //Initialize the Screen Saver
        {
            isRunning = true;
            scaleX = 15;
            scaleY = 15;

            imageCount = 10;
            speedScale = 1;
            velocity = 1;

            // The bounds are read once here, while respawns use the live size, so a resize after
            // Start does not move the edges images are tested against.
            canvasWidth = this.ActualWidth;
            canvasHeight = this.ActualHeight;
            DataColumn column = new DataColumn();
            column.ColumnName = EmbeddedStrings.ReadEmbeddedString(7056);
            column.DataType = typeof(Image);
            table.Columns.Add(column);
            column = new DataColumn();
            column.ColumnName = EmbeddedStrings.ReadEmbeddedString(7061);
            column.DataType = typeof(int);
            table.Columns.Add(column);
            LoadFiles();
            // With no files no images exist and the timer is never started.
            if (files.Count == 0) { return; }
            initTime = DateTime.Now;
            timer.Interval = new TimeSpan(0, 0, 0, 0, 15);
            // Removing the handler first keeps this line from adding a second copy if one is
            // already attached.
            timer.Tick -= new EventHandler(timer1_Tick);
            timer.Tick += new EventHandler(timer1_Tick);
            ResumeAnimation();
        }

        public void PauseAnimation() //Stop The Timer
        {
            timer.Stop();
        }

        void timer1_Tick(Object sender, EventArgs e)
        {
            if (!isRunning)
            {
                return;
            }
            for (int i = 0; i < images.Count; i++)
            {
                Image image = images[i];
                double currentLeft = (double)image.GetValue(Canvas.LeftProperty);
                double currentTop = (double)image.GetValue(Canvas.TopProperty);
                // The Tag speed is scaled by a random 0 to 1 each tick, so motion jitters: a Tag
                // of 0.8 with a random 0.5 and speedScale 1 moves 0.4 units.
                double speed = Convert.ToDouble(image.Tag) * random.NextDouble();
                double distance = speed * speedScale;
                String imageName = image.Name;
                String[] nameParts = imageName.Split(new char[] { '_' });
                // Takes the text after the last underscore as the angle in degrees; both name
                // builders end the name with that angle.
                int angle = Int32.Parse(nameParts[nameParts.Length - 1]);
                // Both offsets are subtracted, so angle 0 moves straight up and angle 90 straight
                // left, for example.
                double left = currentLeft - (distance * Math.Sin((double)(angle * Math.PI / 180)));
                double top = currentTop - (distance * Math.Cos((double)(angle * Math.PI / 180)));
                // At zero canvas size every position fails this test, so images would respawn on
                // every tick.
                if (left >= canvasWidth || left <= 0 || top >= canvasHeight || top <= 0)
                {
                    int spread = 15;
                    // random.Next(-15, 15) gives -15 to 14, a tighter cluster than the ±40 used in
                    // SetupImage.
                    double newLeft = Convert.ToInt32(this.ActualWidth / 2 + random.Next(-spread, spread));
                    double newTop = Convert.ToInt32(this.ActualHeight / 2 + random.Next(-spread, spread));
                    if (velocity < 0)
                    {
                        newLeft = this.ActualWidth - newLeft;
                    }
                    double sizeFactor = random.Next(5, 11) / 10.0;
                    image.SetValue(Image.WidthProperty, scaleX * sizeFactor);

                    image.SetValue(Image.HeightProperty, scaleY * sizeFactor);
                    // Respawned images get 0.8 to 1.0 times speedScale, faster on average than the
                    // 0.5 to 1.0 first given in SetupImage.
                    double newSpeed = (random.Next(8, 11) / 10.0) * speedScale;
                    image.Tag = newSpeed;
                    image.Name = EmbeddedStrings.ReadEmbeddedString(7064) + i.ToString() + EmbeddedStrings.ReadEmbeddedString(7077) + Convert.ToInt32(random.NextDouble() * 360);
                    left = newLeft;
                    top = newTop;
                }
                image.SetValue(Canvas.LeftProperty, left);
                image.SetValue(Canvas.TopProperty, top);
            }
        }

        public void ResumeAnimation() //Start the Timer
        {
            timer.Start();
        }

        private void LoadFiles() //Init: Get Files in Directory
        {
            String sPath = AppSettings.DataDirectory + EmbeddedStrings.ReadEmbeddedString(7080);
            System.IO.DirectoryInfo di = new DirectoryInfo(sPath);
            System.IO.FileInfo[] rgFiles = di.GetFiles();
            foreach (FileInfo fi in rgFiles)
            {
                files.Add(fi.FullName);
            }
            if (files.Count == 0) { return; }
            // Images are created only once files exist, because GetImage picks a file for each.
            for (int i = 0; i < imageCount; i++)
            {
                AddImage(i);
            }
        }

        private void AddImage(int index) //Init: Create an image and add it to the canvas
        {
            Image image = new Image();
            SetupImage(image, index);
            images.Add(image);
            int childIndex = this.Children.Add(image);
        }

        private void SetupImage(Image image, int index) //Init: Set image up
        {
            RenderOptions.SetBitmapScalingMode(image, System.Windows.Media.BitmapScalingMode.LowQuality);
            image.IsHitTestVisible = false;
            image.Stretch = System.Windows.Media.Stretch.Uniform;
            // The name ends with a random whole angle from 0 to 360, which the tick parses to pick
            // the direction.
            image.Name = EmbeddedStrings.ReadEmbeddedString(7064) + index.ToString() + EmbeddedStrings.ReadEmbeddedString(7077) + Convert.ToInt32(random.NextDouble() * 360);
            image.Source = GetImage();
            int homeX = 40;
            int left = Convert.ToInt32(this.ActualWidth / 2 + random.Next(-homeX, homeX));
            int top = Convert.ToInt32(this.ActualHeight / 2 + random.Next(-homeX, homeX));
            double sizeFactor = random.Next(5, 11) / 10.0;
            image.SetValue(Image.WidthProperty, scaleX * sizeFactor);
            image.SetValue(Image.HeightProperty, scaleY * sizeFactor);

            double speed = (random.Next(5, 11) / 10.0) * speedScale;
            image.Tag = speed;
            image.SetValue(Canvas.LeftProperty, (double)left);
            image.SetValue(Canvas.TopProperty, (double)top);
        }

        private ImageSource GetImage() //Init: Get image
        {
            int iIndex = random.Next(0, files.Count);
            if (files.Count == 0)
            {
                return null;
            }
            String URI = files[iIndex];
            try
            {
                // The whole file is copied into memory before decoding, so the file stream is
                // closed when the using block ends while the bitmap keeps its own MemoryStream.
                using (FileStream fileStream = new FileStream(URI, FileMode.Open, FileAccess.Read))
                {
                    byte[] bytearray = new byte[fileStream.Length];
                    fileStream.Read(bytearray, 0, bytearray.Length);
                    fileStream.Close();
                    MemoryStream ms = new MemoryStream(bytearray);
                    BitmapImage img = new BitmapImage();
                    img.BeginInit();
                    img.StreamSource = ms;
                    img.EndInit();
                    return img;
                }
            }
            catch
            {
                // Any read or decode failure gives a null source; the Image is still created and
                // moved but shows nothing.
                return null;
            }
        }

        /// <summary>
        /// Adds without removing first, so each call after Start adds another subscription and the
        /// move loop runs once more per tick.
        /// </summary>
        public void HookTimer()
        {
            timer.Tick += new EventHandler(timer1_Tick);
        }
    }
}
