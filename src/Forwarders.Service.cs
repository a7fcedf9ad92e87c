using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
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
    // Forwarders ServiceHolder*, SingletonHolder* and SharedHolder*: each class stands for one
    // plain operation, and every name a class is called under does that same operation.

    public static class ServiceHolder006
    {
        public static double Invoke(DragDeltaEventArgs args)
        {
            return args.HorizontalChange;
        }
    }

    public static class ServiceHolder012
    {
        public static void Call(AppDomain domain, ResolveEventHandler handler)
        {
            // The handler runs only after normal binding fails to find an assembly. Adding the
            // same handler twice makes it run twice per failure.
            domain.AssemblyResolve += handler;
        }
    }

    public static class ServiceHolder013
    {
        public static DataView Invoke(DataTable table)
        {
            // DefaultView returns the same view on every call, so a Sort set on it stays set for
            // that table.
            return table.DefaultView;
        }
    }

    public static class ServiceHolder014
    {
        public static void Call(UIElement element, int zIndex)
        {
            // Z-order applies only among children of the same Panel. Higher values draw on top,
            // and equal values keep child order.
            Panel.SetZIndex(element, zIndex);
        }
    }

    public static class ServiceHolder015
    {
        public static object InvokeInstance(FrameworkElement element)
        {
            // Returns null when no Tag was set.
            return element.Tag;
        }
    }

    public static class ServiceHolder026
    {
        public static ImageBrush Call(ImageSource source)
        {
            // Each call builds a separate brush, so changing one does not affect brushes built
            // earlier.
            return new ImageBrush(source);
        }

        public static ImageBrush Invoke(ImageSource source)
        {
            return Call(source);
        }
    }

    public static class ServiceHolder028
    {
        public static void Invoke(PlaytypeSelector control)
        {
            control.InitializeComponent();
        }
    }

    public static class ServiceHolder031
    {
        public static void Invoke(PageItem item, PageItem.BarCommand handler)
        {
            // Only a handler equal to one added through ServiceHolder097 is removed; any other
            // does nothing.
            item.CommandRequested -= handler;
        }
    }

    public static class ServiceHolder033
    {
        public static string Call(Assembly assembly)
        {
            // FullName holds name, version, culture and public key token, not just the simple
            // name.
            return assembly.FullName;
        }
    }

    public static class ServiceHolder037
    {
        public static string Invoke(TextBlock textBlock)
        {
            return textBlock.Text;
        }

        public static string InvokeInstance(TextBlock textBlock)
        {
            return Invoke(textBlock);
        }
    }

    public static class ServiceHolder041
    {
        public static DateTime Invoke()
        {
            // Local time, not UTC. Values built from it with StaticHolder144 stay local as well.
            return DateTime.Now;
        }

        public static DateTime Call()
        {
            return Invoke();
        }
    }

    public static class ServiceHolder042
    {
        public static SolidColorBrush Invoke(Color color)
        {
            // A new brush is not frozen, so it can still be recoloured after it is handed out.
            return new SolidColorBrush(color);
        }

        public static SolidColorBrush InvokeStatic(Color color)
        {
            return Invoke(color);
        }
    }

    public static class ServiceHolder046
    {
        public static double Call(ref Size size)
        {
            // The ref only avoids copying the struct; nothing is written back.
            return size.Width;
        }

        public static double InvokeStatic(ref Size size)
        {
            return Call(ref size);
        }
    }

    public static class ServiceHolder049
    {
        public static void Invoke(TileBrush brush, Rect viewport)
        {
            // With the default relative ViewportUnits, Rect(0, 0, 0.5, 0.5) makes one tile a
            // quarter of the painted area.
            brush.Viewport = viewport;
        }
    }

    public static class ServiceHolder050
    {
        public static string Invoke(Encoding encoding, byte[] bytes)
        {
            // Bytes the encoding cannot map become replacement characters under the default
            // fallback instead of throwing.
            return encoding.GetString(bytes);
        }
    }

    public static class ServiceHolder060
    {
        public static void Invoke(DataRow row, string columnName, object value)
        {
            // Throws ArgumentException when the row's table has no column with this name.
            row[columnName] = value;
        }
    }

    public static class ServiceHolder072
    {
        public static void Invoke(RoutedEventArgs args, bool handled)
        {
            // Setting true stops later handlers for this event, except those registered to receive
            // handled events.
            args.Handled = handled;
        }
    }

    public static class ServiceHolder077
    {
        public static int InvokeInstance(Selector selector)
        {
            // -1 means nothing is selected.
            return selector.SelectedIndex;
        }
    }

    public static class ServiceHolder083
    {
        public static void InvokeInstance(ItemCollection items)
        {
            // Throws InvalidOperationException when the control's ItemsSource is set; items can
            // then only be cleared through that source.
            items.Clear();
        }
    }

    public static class ServiceHolder087
    {
        public static void Invoke(BitmapImage image, Uri source)
        {
            // Must be set between BeginInit (StaticHolder1) and EndInit (StaticHolder106) to be
            // used for decoding.
            image.UriSource = source;
        }
    }

    public static class ServiceHolder096
    {
        public static void Invoke(Thumb thumb, DragCompletedEventHandler handler)
        {
            // Undoes ServiceHolder112; only the same handler instance comes off.
            thumb.DragCompleted -= handler;
        }
    }

    public static class ServiceHolder097
    {
        public static void Invoke(PageItem item, PageItem.BarCommand handler)
        {
            item.CommandRequested += handler;
        }
    }

    public static class ServiceHolder112
    {
        public static void Invoke(Thumb thumb, DragCompletedEventHandler handler)
        {
            // Adding the same handler twice makes it run twice per drag end.
            thumb.DragCompleted += handler;
        }
    }

    public static class ServiceHolder115
    {
        public static void Invoke(MainWindow window, object sender, MouseButtonEventArgs args)
        {
            window.Image_MouseLeftButtonDown_1(sender, args);
        }
    }

    public static class ServiceHolder121
    {
        public static void InvokeInstance(TextBlock textBlock, Brush brush)
        {
            textBlock.Foreground = brush;
        }
    }

    public static class ServiceHolder125
    {
        public static System.Drawing.Color Get()
        {
            return System.Drawing.Color.White;
        }
    }

    public static class ServiceHolder126
    {
        public static string Call(string first, string second, string third, string fourth)
        {
            // Null parts count as empty, so no part throws.
            return string.Concat(first, second, third, fourth);
        }
    }

    public static class ServiceHolder127
    {
        public static void Invoke<TKey, TValue>(Dictionary<TKey, TValue> map, TKey key, TValue value)
        {
            // The indexer adds or overwrites, unlike InstanceHolder97, which throws on a duplicate
            // key.
            map[key] = value;
        }
    }

    public static class ServiceHolder129
    {
        public static int Invoke<T>(List<T> list)
        {
            return list.Count;
        }
    }

    public static class ServiceHolder135
    {
        public static void Invoke(MainWindow window)
        {
            window.InitializeComponent();
        }
    }

    public static class ServiceHolder144
    {
        public static void Invoke(UIElement element, double left)
        {
            // Has an effect only while the element's parent is a Canvas.
            Canvas.SetLeft(element, left);
        }

        public static void Call(UIElement element, double left)
        {
            Invoke(element, left);
        }
    }

    public static class ServiceHolder150
    {
        public static int Invoke(PageElement element)
        {
            return element.ItemId;
        }
    }

    public static class ServiceHolder151
    {
        public static void InvokeInstance(Border border, CornerRadius radius)
        {
            border.CornerRadius = radius;
        }
    }

    public static class SharedHolder006
    {
        public static void Invoke(UIElement element, MouseEventHandler handler)
        {
            // Removing a handler that was never added does nothing.
            element.MouseLeave -= handler;
        }
    }

    public static class SharedHolder023
    {
        public static FontFamily Invoke(TextBlock textBlock)
        {
            return textBlock.FontFamily;
        }

        public static FontFamily InvokeInstance(TextBlock textBlock)
        {
            return Invoke(textBlock);
        }
    }

    public static class SharedHolder031
    {
        public static string Invoke(string text)
        {
            // Upper-casing uses the current culture; under a Turkish culture "i" becomes "İ", not
            // "I".
            return text.ToUpper();
        }
    }

    public static class SharedHolder035
    {
        public static DataTable Invoke(DataTableCollection tables, string name)
        {
            // Returns null when no table has this name, rather than throwing.
            return tables[name];
        }
    }

    public static class SharedHolder036
    {
        public static double Invoke(DragDeltaEventArgs args)
        {
            return args.VerticalChange;
        }
    }

    public static class SharedHolder048
    {
        public static long Invoke(Stream stream)
        {
            // Throws NotSupportedException for streams that cannot seek.
            return stream.Length;
        }
    }

    public static class SharedHolder050
    {
        public static void Invoke(DataRowCollection rows)
        {
            rows.Clear();
        }
    }

    public static class SharedHolder052
    {
        public static string Invoke(string text, int startIndex, int length)
        {
            // Example: "abcdef" with startIndex 2 and length 3 gives "cde". The call throws when
            // startIndex plus length runs past the end.
            return text.Substring(startIndex, length);
        }

        public static string Call(string text, int startIndex, int length)
        {
            return Invoke(text, startIndex, length);
        }
    }

    public static class SharedHolder057
    {
        public static Assembly Call(Type type)
        {
            return type.Assembly;
        }
    }

    public static class SharedHolder062
    {
        public static DataTable Invoke(DataTableCollection tables, int index)
        {
            // Throws when index is outside 0 to Count-1.
            return tables[index];
        }

        public static DataTable InvokeInstance(DataTableCollection tables, int index)
        {
            return Invoke(tables, index);
        }
    }

    public static class SharedHolder102
    {
        public static void Invoke(DataView view, string sort)
        {
            // Takes "Column ASC" or "Column DESC" parts separated by commas; a column the table
            // lacks throws.
            view.Sort = sort;
        }
    }

    public static class SharedHolder104
    {
        public static DataRowCollection Invoke(DataTable table)
        {
            return table.Rows;
        }

        public static DataRowCollection InvokeInstance(DataTable table)
        {
            return Invoke(table);
        }
    }

    public static class SharedHolder107
    {
        public static DataTableCollection Invoke(DataSet dataSet)
        {
            return dataSet.Tables;
        }

        public static DataTableCollection InvokeInstance(DataSet dataSet)
        {
            return Invoke(dataSet);
        }
    }

    public static class SharedHolder123
    {
        public static void InvokeInstance(TextBlock textBlock, TextAlignment alignment)
        {
            textBlock.TextAlignment = alignment;
        }
    }

    public static class SharedHolder128
    {
        public static void Invoke(DataTableCollection tables, DataTable table)
        {
            // Throws ArgumentException when the table is not in this collection.
            tables.Remove(table);
        }
    }

    public static class SharedHolder129
    {
        public static DataTable Invoke(DataView view)
        {
            // Copies the rows in the view's current sort and filter order into a new table; later
            // edits to either side do not carry over.
            return view.ToTable();
        }
    }

    public static class SharedHolder148
    {
        public static void Invoke<T>(List<T> list, T item)
        {
            list.Add(item);
        }
    }

    public static class SingletonHolder004
    {
        public static void Invoke(Panel panel, Brush background)
        {
            panel.Background = background;
        }

        /// <summary>
        /// This overload sets an Image's source, not a Panel's background, though it shares the
        /// name.
        /// </summary>
        public static void Invoke(Image image, ImageSource source)
        {
            image.Source = source;
        }

        public static void Call(Panel panel, Brush background)
        {
            Invoke(panel, background);
        }
    }

    public static class SingletonHolder010
    {
        public static void Call(AppDomain domain, ResolveEventHandler handler)
        {
            // Fires when a manifest resource cannot be found in the assembly asked for.
            domain.ResourceResolve += handler;
        }
    }

    public static class SingletonHolder042
    {
        public static string[] Call(Assembly assembly)
        {
            // Names are case-sensitive and match what StaticHolder126 expects.
            return assembly.GetManifestResourceNames();
        }
    }

    public static class SingletonHolder051
    {
        public static void InvokeInstance(UIElement element, MouseButtonEventHandler handler)
        {
            element.MouseLeftButtonDown += handler;
        }
    }

    public static class SingletonHolder069
    {
        public static bool Call()
        {
            // False means BASS reported an error; Bass.BASS_ErrorGetCode gives the reason.
            return Bass.BASS_Free();
        }
    }

    public static class SingletonHolder072
    {
        public static WindowState Call(Window window)
        {
            return window.WindowState;
        }
    }

    public static class SingletonHolder078
    {
        public static void Invoke(Control control, int tabIndex)
        {
            // Lower values get focus first; equal values follow tree order.
            control.TabIndex = tabIndex;
        }
    }

    public static class SingletonHolder081
    {
        public static int Invoke(Control control)
        {
            return control.TabIndex;
        }
    }

    public static class SingletonHolder082
    {
        public static byte[] Invoke(Encoding encoding, string text)
        {
            return encoding.GetBytes(text);
        }
    }

    public static class SingletonHolder090
    {
        public static void InvokeInstance(Border border, Thickness thickness)
        {
            border.BorderThickness = thickness;
        }
    }

    public static class SingletonHolder092
    {
        public static Delegate InvokeStatic(Delegate source, Delegate value)
        {
            // Removes the last occurrence of value from source's invocation list. Returns null
            // once the list is empty, so the result must be checked before invoking.
            return Delegate.Remove(source, value);
        }
    }

    public static class SingletonHolder100
    {
        public static Type Call(RuntimeTypeHandle handle)
        {
            return Type.GetTypeFromHandle(handle);
        }

        public static Type Invoke(RuntimeTypeHandle handle)
        {
            return Call(handle);
        }
    }

    public static class SingletonHolder113
    {
        public static Brush Call()
        {
            return Brushes.Transparent;
        }

        public static Brush Invoke()
        {
            return Call();
        }
    }

    public static class SingletonHolder114
    {
        public static AppDomain Invoke()
        {
            return AppDomain.CurrentDomain;
        }
    }

    public static class SingletonHolder117
    {
        public static void Invoke(UIElement element, bool isEnabled)
        {
            // Disabling also disables descendants and stops mouse input reaching them.
            element.IsEnabled = isEnabled;
        }
    }

    public static class SingletonHolder120
    {
        public static void Invoke(Stream stream, long position)
        {
            // Throws NotSupportedException on streams that cannot seek.
            stream.Position = position;
        }
    }

    public static class SingletonHolder123
    {
        public static void Invoke(PageItem item, PageItem.TooltipHandler handler)
        {
            // Only a handler equal to one added through StaticHolder55 is removed.
            item.TooltipRequested -= handler;
        }
    }

    public static class SingletonHolder135
    {
        public static int Call(string text, char value)
        {
            // Char search is ordinal and returns -1 when the character is absent.
            return text.IndexOf(value);
        }
    }

    public static class SingletonHolder136
    {
        public static bool Invoke(object first, object second)
        {
            // Compares identity only, so two strings with equal text in different objects can
            // compare false.
            return object.ReferenceEquals(first, second);
        }
    }

    public static class SingletonHolder138
    {
        public static IEnumerator InvokeInstance(IEnumerable collection)
        {
            // The enumerator becomes invalid if the collection changes before enumeration ends.
            return collection.GetEnumerator();
        }
    }

    public static class SingletonHolder139
    {
        public static double Invoke(Window window)
        {
            return window.Left;
        }
    }

    public static class SingletonHolder140
    {
        public static Color InvokeStatic()
        {
            // Reads the user's system colour at call time, so a theme change shows only on the
            // next call.
            return SystemColors.HighlightColor;
        }
    }

    public static class SingletonHolder143
    {
        public static Encoding Call(string name)
        {
            // Throws ArgumentException when no encoding has this name.
            return Encoding.GetEncoding(name);
        }
    }

    public static class SingletonHolder146
    {
        public static IntPtr Invoke(int value)
        {
            return new IntPtr(value);
        }
    }

    public static class SingletonHolder153
    {
        public static void Call(Window window, WindowState state)
        {
            window.WindowState = state;
        }
    }

    public static class SingletonHolder154
    {
        public static double Call(ref Point point)
        {
            return point.X;
        }
    }
}
