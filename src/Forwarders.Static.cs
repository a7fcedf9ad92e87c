using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Un4seen.Bass;

namespace App
{
    // One-call forwarders (StaticHolder*, InstanceHolder*, DualHolder*): each stands for one plain
    // operation. A class called under several names does the same under each.

    public static class StaticHolder1
    {
        /// <summary>
        /// Opens the init block. BeginInit may run only once per BitmapImage, hence a fresh image
        /// from StaticHolder47 or InstanceHolder044 each time.
        /// </summary>
        public static void Invoke(BitmapImage image) { image.BeginInit(); }
    }

    public static class StaticHolder7
    {
        /// <summary>
        /// Must return true before Current is read; once it returns false, enumeration is over.
        /// </summary>
        public static bool InvokeInstance(IEnumerator enumerator) { return enumerator.MoveNext(); }
    }

    public static class StaticHolder9
    {
        /// <summary>
        /// Disposing the reader also closes the stream it wraps.
        /// </summary>
        public static BinaryReader Call(Stream stream) { return new BinaryReader(stream); }
    }

    public static class StaticHolder24
    {
        public static string Call(string first, string second) { return string.Concat(first, second); }
        public static string Invoke(string first, string second) { return Call(first, second); }
    }

    public static class StaticHolder26
    {
        public static void InvokeInstance(FrameworkElement element, Thickness margin) { element.Margin = margin; }
    }

    public static class StaticHolder47
    {
        /// <summary>
        /// A new image each call, since BeginInit cannot be repeated on the same one.
        /// </summary>
        public static BitmapImage Get() { return new BitmapImage(); }
        public static BitmapImage Call() { return Get(); }
    }

    public static class StaticHolder55
    {
        public static void Invoke(PageItem item, PageItem.TooltipHandler handler) { item.TooltipRequested += handler; }
    }

    public static class StaticHolder64
    {
        /// <summary>
        /// Valid only after MoveNext returned true.
        /// </summary>
        public static object InvokeInstance(IEnumerator enumerator) { return enumerator.Current; }
    }

    public static class StaticHolder68
    {
        public static void Invoke(Thumb thumb, DragDeltaEventHandler handler) { thumb.DragDelta += handler; }
    }

    // A card item (MainWindow's Connect, id 6): the equalizer, which no main-window button opens.
    public static class StaticHolder69
    {
        public static void Invoke(MainWindow window, object sender, MouseButtonEventArgs e) { window.Image_MouseLeftButtonDown_2(sender, e); }
    }

    public static class StaticHolder73
    {
        public static void Invoke(Image image, ImageSource source) { image.Source = source; }
    }

    public static class StaticHolder88
    {
        public static void Invoke(ColorPickerPanel panel, ColorPickerPanel.ColorSelectedHandler handler) { panel.ColorSelected -= handler; }
    }

    public static class StaticHolder92
    {
        public static void InvokeInstance(IList list) { list.Clear(); }
    }

    public static class StaticHolder95
    {
        /// <summary>
        /// The work area is the primary screen minus the taskbar, in device-independent units.
        /// </summary>
        public static Rect Call() { return SystemParameters.WorkArea; }
    }

    public static class StaticHolder97
    {
        /// <summary>
        /// Fully transparent: alpha 0.
        /// </summary>
        public static Color Invoke() { return Colors.Transparent; }
    }

    public static class StaticHolder98
    {
        public static Color Invoke() { return SystemColors.HighlightColor; }
    }

    public static class StaticHolder99
    {
        /// <summary>
        /// Throws FormatException for non-integer text and OverflowException beyond int range
        /// ("2147483648" overflows). A null string gives 0.
        /// </summary>
        public static int Invoke(string value) { return Convert.ToInt32(value); }
    }

    public static class StaticHolder101
    {
        /// <summary>
        /// Throws ArgumentException unless the name is a valid identifier, starting with a letter
        /// or underscore.
        /// </summary>
        public static void Invoke(FrameworkElement element, string name) { element.Name = name; }
    }

    public static class StaticHolder106
    {
        /// <summary>
        /// Decoding happens here. Throws InvalidOperationException if neither UriSource nor
        /// StreamSource was set during the init block.
        /// </summary>
        public static void Invoke(BitmapImage image) { image.EndInit(); }
    }

    public static class StaticHolder108
    {
        public static void Invoke(BitmapImage image, Stream stream) { image.StreamSource = stream; }
    }

    public static class StaticHolder110
    {
        /// <summary>
        /// The format follows the current culture; "HH:mm" on 14:05:30 gives "14:05".
        /// </summary>
        public static string Call(ref DateTime time, string format) { return time.ToString(format); }
    }

    public static class StaticHolder121
    {
        /// <summary>
        /// Reads 0 until the element has been through a layout pass.
        /// </summary>
        public static double Invoke(FrameworkElement element) { return element.ActualWidth; }
        public static double Call(FrameworkElement element) { return Invoke(element); }
    }

    public static class StaticHolder126
    {
        /// <summary>
        /// Returns null when the assembly has no resource with this exact, case-sensitive name.
        /// </summary>
        public static Stream Call(Assembly assembly, string name) { return assembly.GetManifestResourceStream(name); }
    }

    public static class StaticHolder128
    {
        /// <summary>
        /// Splitting "a;b;c" on ';' gives three parts; text without the separator comes back as one
        /// element.
        /// </summary>
        public static string[] Invoke(string text, char[] separator) { return text.Split(separator); }
        public static string[] InvokeInstance(string text, char[] separator) { return Invoke(text, separator); }
    }

    public static class StaticHolder139
    {
        /// <summary>
        /// Each add needs one matching removal through MouseEnterBinder, or the handler stays
        /// attached.
        /// </summary>
        public static void Invoke(UIElement element, MouseEventHandler handler) { element.MouseEnter += handler; }
    }

    public static class StaticHolder140
    {
        /// <summary>
        /// Has an effect only while the element's parent is a Canvas.
        /// </summary>
        public static void Call(UIElement element, double top) { Canvas.SetTop(element, top); }
    }

    public static class StaticHolder144
    {
        /// <summary>
        /// Negative seconds move back; 10:00:00 plus 90 gives 10:01:30.
        /// </summary>
        public static DateTime Invoke(ref DateTime time, double seconds) { return time.AddSeconds(seconds); }
    }

    public static class StaticHolder150
    {
        public static void Invoke(PageElement element, int itemId) { element.ItemId = itemId; }
    }

    public static class StaticHolder153
    {
        public static System.Drawing.Color Get() { return System.Drawing.Color.Transparent; }
    }

    public static class InstanceHolder6
    {
        public static System.Drawing.Color Get() { return System.Drawing.Color.Red; }
    }

    public static class InstanceHolder16
    {
        public static DirectoryInfo Call(string path) { return new DirectoryInfo(path); }
    }

    public static class InstanceHolder021
    {
        /// <summary>
        /// baseName is the resource name without its ".resources" extension.
        /// </summary>
        public static ResourceManager Invoke(string baseName, Assembly assembly) { return new ResourceManager(baseName, assembly); }
    }

    public static class InstanceHolder024
    {
        /// <summary>
        /// The system ANSI code page on .NET Framework, UTF-8 on .NET Core.
        /// </summary>
        public static Encoding Call() { return Encoding.Default; }
    }

    public static class InstanceHolder24
    {
        /// <summary>
        /// This name is the key SharedHolder035 looks tables up by.
        /// </summary>
        public static void Invoke(DataTable table, string name) { table.TableName = name; }
    }

    public static class InstanceHolder034
    {
        public static Cursor Call() { return Cursors.Arrow; }
    }

    public static class InstanceHolder39
    {
        public static string Invoke(PageElement element) { return element.ToString(); }
    }

    public static class InstanceHolder042
    {
        public static bool Call() { return Bass.BASS_Free(); }
    }

    public static class InstanceHolder044
    {
        public static BitmapImage Call() { return new BitmapImage(); }
    }

    public static class InstanceHolder59
    {
        public static double Invoke(Window window) { return window.Top; }
    }

    public static class InstanceHolder066
    {
        /// <summary>
        /// Null arguments count as empty; other objects are joined through their ToString.
        /// </summary>
        public static string Call(object first, object second, object third) { return string.Concat(first, second, third); }
    }

    public static class InstanceHolder66
    {
        public static string Call(ResolveEventArgs args) { return args.Name; }
    }

    public static class InstanceHolder068
    {
        /// <summary>
        /// Compares by value, ordinal and case-sensitive, so "a" and "A" differ.
        /// </summary>
        public static bool Call(string first, string second) { return first != second; }
        public static bool Invoke(string first, string second) { return Call(first, second); }
        public static bool InvokeStatic(string first, string second) { return Call(first, second); }
    }

    public static class InstanceHolder72
    {
        public static void Invoke(Thumb thumb, DragDeltaEventHandler handler) { thumb.DragDelta -= handler; }
    }

    public static class InstanceHolder76
    {
        public static Stream Invoke(BitmapImage image) { return image.StreamSource; }
    }

    public static class InstanceHolder86
    {
        public static string Call(double seconds, string format) { return Utils.FixTimespan(seconds, format); }
    }

    public static class InstanceHolder087
    {
        public static Brush Get() { return Brushes.OrangeRed; }
    }

    public static class InstanceHolder89
    {
        public static Cursor Call() { return Cursors.SizeNWSE; }
    }

    public static class InstanceHolder90
    {
        public static Cursor Call() { return Cursors.SizeNESW; }
    }

    public static class InstanceHolder95
    {
        /// <summary>
        /// Ordinal, case-sensitive search; a null value throws ArgumentNullException.
        /// </summary>
        public static bool Call(string text, string value) { return text.Contains(value); }
    }

    public static class InstanceHolder97
    {
        /// <summary>
        /// Throws ArgumentException when the key is already present.
        /// </summary>
        public static void Invoke(Dictionary<string, object> dictionary, string key, object value) { dictionary.Add(key, value); }
    }

    public static class InstanceHolder102
    {
        public static void Invoke(BarMarker marker, BarMarker.ResetHandler handler) { marker.ResetRequested -= handler; }
    }

    public static class InstanceHolder104
    {
        public static bool Invoke(string first, string second) { return first == second; }
    }

    public static class InstanceHolder107
    {
        public static Cursor Call() { return Cursors.SizeWE; }
    }

    public static class InstanceHolder125
    {
        /// <summary>
        /// When binding cannot find the assembly, this raises AssemblyResolve, which
        /// ServiceHolder012 subscribes to.
        /// </summary>
        public static Assembly Invoke(string name) { return Assembly.Load(name); }
    }

    public static class InstanceHolder133
    {
        public static void InvokeInstance(ContentControl control, object content) { control.Content = content; }
    }

    // The card's item right of play/pause (id 5): the main window's next-page button.
    public static class InstanceHolder1332
    {
        public static void Invoke(MainWindow window, object sender, MouseButtonEventArgs e) { window.Image_MouseLeftButtonDown_3(sender, e); }
    }

    // The bar's key (its track number on a CD).
    public static class InstanceHolder139
    {
        public static void Invoke(PageElement element, string key) { element.ItemKey = key; }
    }

    public static class InstanceHolder149
    {
        /// <summary>
        /// Throws DuplicateNameException when the collection already holds a table with the same
        /// name.
        /// </summary>
        public static void Invoke(DataTableCollection tables, DataTable table) { tables.Add(table); }
    }

    public static class InstanceHolder1502
    {
        /// <summary>
        /// Each call loads a separate copy of the assembly, even for the same bytes.
        /// </summary>
        public static Assembly Invoke(byte[] rawAssembly) { return Assembly.Load(rawAssembly); }
    }

    public static class InstanceHolder157
    {
        /// <summary>
        /// With the default relative ViewboxUnits, Rect(0, 0, 0.5, 0.5) shows the top-left quarter
        /// of the image.
        /// </summary>
        public static void Invoke(TileBrush brush, Rect viewbox) { brush.Viewbox = viewbox; }
    }

    public static class DualHolder090
    {
        /// <summary>
        /// Raises Closing first; a handler that cancels it keeps the window open.
        /// </summary>
        public static void InvokeInstance(Window window) { window.Close(); }
    }
}
