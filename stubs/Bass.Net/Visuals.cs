// Stand-in for Un4seen.Bass.Misc.Visuals of Bass.Net (not served by any registry): the level
// meter and the spectrum pictures. The Bass stand-in plays no sound, so every band is silent:
// the level is 0 and the spectrum is drawn flat, with the given size and colours.
namespace Un4seen.Bass.Misc
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;

    public class Visuals
    {
        /// <summary>The level (0 to 1) of the band freq1..freq2 Hz; silent here.</summary>
        public float DetectFrequency(int channel, int freq1, int freq2, bool linear)
        {
            return 0f;
        }

        /// <summary>Bars from color1 (bottom) to color2 (top) on a background; null for an empty size.</summary>
        public Bitmap CreateSpectrumLine(int channel, int width, int height, Color color1, Color color2, Color background,
            int linewidth, int distance, bool linear, bool fullSpectrum, bool highQuality)
        {
            return Draw(width, height, color1, color2, Color.Empty, background, linewidth, 0, distance);
        }

        /// <summary>As CreateSpectrumLine, with a peak mark of peakwidth pixels in color3 on each bar.</summary>
        public Bitmap CreateSpectrumLinePeak(int channel, int width, int height, Color color1, Color color2, Color color3, Color background,
            int linewidth, int peakwidth, int distance, int peakdelay, bool linear, bool fullSpectrum, bool highQuality)
        {
            return Draw(width, height, color1, color2, color3, background, linewidth, peakwidth, distance);
        }

        private static Bitmap Draw(int width, int height, Color color1, Color color2, Color peak, Color background,
            int linewidth, int peakwidth, int distance)
        {
            if (width <= 0 || height <= 0)
            {
                return null;
            }
            Bitmap bitmap = new Bitmap(width, height);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            using (Brush bars = new LinearGradientBrush(new Rectangle(0, 0, width, height + 1), color2, color1, LinearGradientMode.Vertical))
            using (Brush peaks = new SolidBrush(peak))
            {
                graphics.Clear(background);
                // Silent bands: each bar keeps its 1 pixel floor, with its peak resting on it.
                int bar = 1;
                for (int x = 0; x < width; x += Math.Max(1, linewidth + distance))
                {
                    graphics.FillRectangle(bars, x, height - bar, Math.Max(1, linewidth), bar);
                    if (peakwidth > 0)
                    {
                        graphics.FillRectangle(peaks, x, height - bar - peakwidth, Math.Max(1, linewidth), peakwidth);
                    }
                }
            }
            return bitmap;
        }
    }
}
