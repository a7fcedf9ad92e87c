// Stand-in for Un4seen.Bass.Utils of Bass.Net (not served by any registry): only FixTimespan,
// which formats a number of seconds for display.
namespace Un4seen.Bass
{
    using System;
    using System.Globalization;
    using System.Text;

    public static class Utils
    {
        /// <summary>
        /// Formats seconds. A format made of the field letters H, M, S and F (such as "HHMMSS",
        /// "MMSS" or "HHMMSSFF") shows those fields, each run padded to its length, separated by
        /// ':' and with F as the fraction after '.'; the first field takes the whole amount, so
        /// 3725 s as "MMSS" is "62:05". Any other format is a .NET TimeSpan format.
        /// </summary>
        public static string FixTimespan(double seconds, string format)
        {
            TimeSpan time = TimeSpan.FromSeconds(Math.Max(0d, seconds));
            if (string.IsNullOrEmpty(format) || format.Trim('H', 'M', 'S', 'F').Length != 0)
            {
                return time.ToString(format, CultureInfo.InvariantCulture);
            }
            StringBuilder text = new StringBuilder();
            for (int i = 0; i < format.Length;)
            {
                char field = format[i];
                int width = 1;
                while (i + width < format.Length && format[i + width] == field)
                {
                    width++;
                }
                bool first = i == 0;
                i += width;
                if (field == 'F')
                {
                    double fraction = time.TotalSeconds - Math.Floor(time.TotalSeconds);
                    text.Append('.').Append(((long)(fraction * Math.Pow(10, width))).ToString(new string('0', width), CultureInfo.InvariantCulture));
                    continue;
                }
                long value;
                switch (field)
                {
                    case 'H':
                        value = (long)time.TotalHours;
                        break;
                    case 'M':
                        value = first ? (long)time.TotalMinutes : time.Minutes;
                        break;
                    default:
                        value = first ? (long)time.TotalSeconds : time.Seconds;
                        break;
                }
                if (!first)
                {
                    text.Append(':');
                }
                text.Append(value.ToString(new string('0', width), CultureInfo.InvariantCulture));
            }
            return text.ToString();
        }
    }
}
