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
using Un4seen.Bass;

namespace App
{
    // The forwarder classes named Holder<digits>. Each stands for one plain operation; the
    // names a class is called under (Invoke, Call, InvokeInstance, InvokeStatic, Get) all do
    // that same operation.

    // list[index]
    public static class Holder001
    {
        /// <summary>
        /// An index out of range throws ArgumentOutOfRangeException.
        /// </summary>
        public static T Invoke<T>(List<T> list, int index) => list[index];
    }

    // rect.Width
    public static class Holder0082
    {
        /// <summary>
        /// Rect.Empty has a Width of negative infinity, not 0.
        /// </summary>
        public static double Call(ref Rect rect) => rect.Width;
    }

    // list.Add(item)
    public static class Holder009
    {
        public static void Invoke<T>(List<T> list, T item) => list.Add(item);
    }

    // Convert.ToInt32(value)
    public static class Holder014
    {
        /// <summary>
        /// Null gives 0 and DBNull throws. A double is rounded to even, so 2.5 gives 2 and 3.5
        /// gives 4.
        /// </summary>
        public static int Call(object value) => Convert.ToInt32(value);
    }

    // ((IDisposable)value).Dispose()
    public static class Holder015
    {
        /// <summary>
        /// A null value throws NullReferenceException.
        /// </summary>
        public static void Invoke(IDisposable value) => value.Dispose();
        public static void InvokeInstance(IDisposable value) => Invoke(value);
    }

    // Convert.ToBoolean(value)
    public static class Holder026
    {
        /// <summary>
        /// Null gives false. A string must read "true" or "false", in any case, or it throws
        /// FormatException. Any non-zero number gives true.
        /// </summary>
        public static bool Call(object value) => Convert.ToBoolean(value);
    }

    // children.Clear()
    public static class Holder0262
    {
        public static void InvokeInstance(UIElementCollection children) => children.Clear();
    }

    // element.Tag = value
    public static class Holder0302
    {
        public static void Invoke(FrameworkElement element, object value) => element.Tag = value;
        public static void InvokeInstance(FrameworkElement element, object value) => Invoke(element, value);
        /// <summary>
        /// Despite its name, this sets the tag on the given element, as Invoke does.
        /// </summary>
        public static void InvokeStatic(FrameworkElement element, object value) => Invoke(element, value);
    }

    // element.Visibility = value
    public static class Holder033
    {
        /// <summary>
        /// Hidden keeps the element's layout space; Collapsed gives it up.
        /// </summary>
        public static void Invoke(UIElement element, Visibility value) => element.Visibility = value;
        public static void InvokeInstance(UIElement element, Visibility value) => Invoke(element, value);
    }

    // new MemoryStream(buffer)
    public static class Holder034
    {
        /// <summary>
        /// The stream uses the given array itself and cannot grow, so writes change that array.
        /// </summary>
        public static MemoryStream Call(byte[] buffer) => new MemoryStream(buffer);
    }

    // new ListBoxItem()
    public static class Holder038
    {
        public static ListBoxItem InvokeStatic() => new ListBoxItem();
    }

    // a == b (string equality)
    public static class Holder039
    {
        /// <summary>
        /// An ordinal comparison; two nulls are equal.
        /// </summary>
        public static bool Equals(string a, string b) => a == b;
    }

    // new Border()
    public static class Holder040
    {
        public static Border InvokeStatic() => new Border();
    }

    // items.Add(item)
    public static class Holder0402
    {
        /// <summary>
        /// Returns the new item's index, and throws InvalidOperationException while ItemsSource is
        /// in use.
        /// </summary>
        public static int InvokeInstance(ItemCollection items, object item) => items.Add(item);
    }

    // point.Y
    public static class Holder042
    {
        public static double Call(ref Point point) => point.Y;
    }

    // Brushes.Yellow (ring fill for levels 0.2 to 0.25)
    public static class Holder0422
    {
        public static Brush Get() => Brushes.Yellow;
    }

    // element.IsEnabled = value
    public static class Holder0462
    {
        public static void Invoke(UIElement element, bool value) => element.IsEnabled = value;
    }

    // Brushes.Red (ring fill for levels from 0.35)
    public static class Holder049
    {
        public static Brush Get() => Brushes.Red;
    }

    // element.Height = value
    public static class Holder052
    {
        /// <summary>
        /// A negative or infinite height throws ArgumentException; NaN means automatic.
        /// </summary>
        public static void Invoke(FrameworkElement element, double value) => element.Height = value;
        public static void Call(FrameworkElement element, double value) => Invoke(element, value);
        public static void InvokeInstance(FrameworkElement element, double value) => Invoke(element, value);
    }

    // image.Width
    public static class Holder0562
    {
        /// <summary>
        /// In device-independent units, not pixels: a 96-pixel-wide bitmap at 72 dpi gives 128.
        /// </summary>
        public static double Invoke(ImageSource image) => image.Width;
    }

    // window.Left = value
    public static class Holder0572
    {
        public static void Invoke(Window window, double value) => window.Left = value;
        public static void Call(Window window, double value) => Invoke(window, value);
    }

    // element.Visibility
    public static class Holder0592
    {
        public static Visibility Invoke(UIElement element) => element.Visibility;
    }

    // value.ToString()
    public static class Holder0622
    {
        public static string Invoke(object value) => value.ToString();
        public static string InvokeInstance(object value) => Invoke(value);
    }

    // textBlock.FontSize
    public static class Holder0652
    {
        public static double Invoke(TextBlock textBlock) => textBlock.FontSize;
        public static double InvokeInstance(TextBlock textBlock) => Invoke(textBlock);
    }

    // element.Width = value
    public static class Holder066
    {
        /// <summary>
        /// A negative or infinite width throws ArgumentException; NaN means automatic.
        /// </summary>
        public static void Invoke(FrameworkElement element, double value) => element.Width = value;
        public static void Call(FrameworkElement element, double value) => Invoke(element, value);
        public static void InvokeInstance(FrameworkElement element, double value) => Invoke(element, value);
    }

    // string.Concat(a, b)
    public static class Holder067
    {
        /// <summary>
        /// A null part counts as empty, so Concat(null, 5) gives "5".
        /// </summary>
        public static string Call(object a, object b) => string.Concat(a, b);
    }

    // Environment.Exit(exitCode)
    public static class Holder069
    {
        /// <summary>
        /// The process ends here; code after the call never runs.
        /// </summary>
        public static void Invoke(int exitCode) => Environment.Exit(exitCode);
        public static void Call(int exitCode) => Invoke(exitCode);
    }

    // Brushes.GreenYellow (ring fill for levels 0.15 to 0.2)
    public static class Holder072
    {
        public static Brush Get() => Brushes.GreenYellow;
    }

    // rows[index]
    public static class Holder0722
    {
        /// <summary>
        /// A position past the last row throws IndexOutOfRangeException.
        /// </summary>
        public static DataRow Invoke(DataRowCollection rows, int index) => rows[index];
    }

    // children.Add(element)
    public static class Holder0732
    {
        public static int Invoke(UIElementCollection children, UIElement element) => children.Add(element);
        public static int InvokeInstance(UIElementCollection children, UIElement element) => Invoke(children, element);
    }

    // control.InitializeComponent()
    public static class Holder077
    {
        public static void Invoke(ImagePositionControl control) => control.InitializeComponent();
    }

    // element.Cursor = cursor
    public static class Holder0812
    {
        public static void Invoke(FrameworkElement element, Cursor cursor) => element.Cursor = cursor;
        public static void InvokeInstance(FrameworkElement element, Cursor cursor) => Invoke(element, cursor);
    }

    // Cursors.Hand
    public static class Holder085
    {
        public static Cursor Invoke() => Cursors.Hand;
        public static Cursor InvokeStatic() => Invoke();
    }

    // Environment.GetLogicalDrives()
    public static class Holder0852
    {
        public static string[] InvokeStatic() => Environment.GetLogicalDrives();
    }

    // textBlock.Text = text
    public static class Holder086
    {
        public static void Invoke(TextBlock textBlock, string text) => textBlock.Text = text;
        public static void InvokeInstance(TextBlock textBlock, string text) => Invoke(textBlock, text);
    }

    // control.Template = template
    public static class Holder087
    {
        public static void Invoke(Control control, ControlTemplate template) => control.Template = template;
    }

    // brush.ViewboxUnits = mode
    public static class Holder088
    {
        public static void Invoke(TileBrush brush, BrushMappingMode mode) => brush.ViewboxUnits = mode;
    }

    // control.SavePing -= handler
    public static class Holder096
    {
        /// <summary>
        /// Removing a handler that was never added does nothing.
        /// </summary>
        public static void Invoke(PlayerControl control, PlayerControl.SavePingHandler handler) => control.SavePing -= handler;
    }

    // element.RenderTransform = transform
    public static class Holder097
    {
        /// <summary>
        /// A render transform moves or scales the drawing only; layout keeps the untransformed
        /// size.
        /// </summary>
        public static void Invoke(UIElement element, Transform transform) => element.RenderTransform = transform;
    }

    // timer.Stop()
    public static class Holder0972
    {
        /// <summary>
        /// An Elapsed event already queued may still run after Stop.
        /// </summary>
        public static void Invoke(System.Timers.Timer timer) => timer.Stop();
    }

    // Assembly.GetExecutingAssembly()
    public static class Holder098
    {
        public static Assembly Invoke() => Assembly.GetExecutingAssembly();
    }

    // new StringBuilder(capacity)
    public static class Holder0982
    {
        /// <summary>
        /// The capacity is only the starting size; the builder grows past it, and a negative
        /// capacity throws.
        /// </summary>
        public static StringBuilder InvokeStatic(int capacity) => new StringBuilder(capacity);
    }

    // reader.ReadBytes(count)
    public static class Holder1012
    {
        /// <summary>
        /// Near the end of the stream, fewer bytes than count come back, and none at the end
        /// itself.
        /// </summary>
        public static byte[] Invoke(BinaryReader reader, int count) => reader.ReadBytes(count);
    }

    // text.Replace(oldValue, newValue)
    public static class Holder102
    {
        /// <summary>
        /// A null or empty oldValue throws; a null newValue removes each match.
        /// </summary>
        public static string Invoke(string text, string oldValue, string newValue) => text.Replace(oldValue, newValue);
    }

    // border.Background
    public static class Holder106
    {
        public static Brush InvokeInstance(Border border) => border.Background;
    }

    // element.ActualHeight
    public static class Holder1072
    {
        /// <summary>
        /// 0 until the element has been laid out.
        /// </summary>
        public static double Invoke(FrameworkElement element) => element.ActualHeight;
        public static double Call(FrameworkElement element) => Invoke(element);
    }

    // value.ToString()
    public static class Holder1082
    {
        public static string Call(ref int value) => value.ToString();
    }

    // new TextBlock()
    public static class Holder1092
    {
        public static TextBlock InvokeStatic() => new TextBlock();
    }

    // list.Add(value)
    public static class Holder110
    {
        public static int InvokeInstance(ArrayList list, object value) => list.Add(value);
    }

    // element.MouseLeftButtonDown -= handler
    public static class Holder1102
    {
        public static void InvokeInstance(UIElement element, MouseButtonEventHandler handler) => element.MouseLeftButtonDown -= handler;
    }

    // selector.SelectedItem
    public static class Holder111
    {
        /// <summary>
        /// Null while nothing is selected.
        /// </summary>
        public static object InvokeInstance(Selector selector) => selector.SelectedItem;
    }

    // element.MouseLeave += handler
    public static class Holder112
    {
        /// <summary>
        /// Each call adds the handler again, so adding it twice runs it twice.
        /// </summary>
        public static void Invoke(UIElement element, MouseEventHandler handler) => element.MouseLeave += handler;
    }

    // directory.GetFiles()
    public static class Holder1132
    {
        /// <summary>
        /// Only files directly in the folder, not in its subfolders. A missing folder throws
        /// DirectoryNotFoundException.
        /// </summary>
        public static FileInfo[] Invoke(DirectoryInfo directory) => directory.GetFiles();
    }

    // row[column]
    public static class Holder1142
    {
        /// <summary>
        /// An unknown column throws ArgumentException; an empty cell comes back as DBNull, not
        /// null.
        /// </summary>
        public static object Invoke(DataRow row, string column) => row[column];
        public static object InvokeInstance(DataRow row, string column) => Invoke(row, column);
    }

    // handler(playmenutype)
    public static class Holder1162
    {
        public static void Call(PlaytypeSelector.PlaytypeClickHandler handler, string playmenutype) => handler(playmenutype);
    }

    // Bass.BASS_StreamFree(handle)
    public static class Holder1192
    {
        /// <summary>
        /// False when the handle is not a live stream, for example one already freed;
        /// BASS_ErrorGetCode tells why.
        /// </summary>
        public static bool Call(int handle) => Bass.BASS_StreamFree(handle);
    }

    // border.Child = child
    public static class Holder1212
    {
        public static void InvokeInstance(Decorator border, UIElement child) => border.Child = child;
    }

    // rect.Height
    public static class Holder126
    {
        public static double Call(ref Rect rect) => rect.Height;
    }

    // border.Background = brush
    public static class Holder1282
    {
        /// <summary>
        /// With a null brush, the background is neither drawn nor hit by the mouse.
        /// </summary>
        public static void Invoke(Border border, Brush brush) => border.Background = brush;
        public static void InvokeInstance(Border border, Brush brush) => Invoke(border, brush);
    }

    // handler(l, lid, li)
    public static class Holder1292
    {
        public static void InvokeInstance(ItemSelectorPanel.MoveRequestedHandler handler, PageElement l, string lid, ArrayList li) => handler(l, lid, li);
    }

    // file.Delete()
    public static class Holder135
    {
        /// <summary>
        /// A file that does not exist raises no error here.
        /// </summary>
        public static void Invoke(FileInfo file) => file.Delete();
    }

    // children[index]
    public static class Holder136
    {
        /// <summary>
        /// An index out of range throws ArgumentOutOfRangeException.
        /// </summary>
        public static UIElement Invoke(UIElementCollection children, int index) => children[index];
        public static UIElement InvokeInstance(UIElementCollection children, int index) => Invoke(children, index);
    }

    // Delegate.Combine(a, b)
    public static class Holder1362
    {
        /// <summary>
        /// A null a gives b back. The result must be cast to the delegate type, and differing types
        /// throw ArgumentException.
        /// </summary>
        public static Delegate InvokeStatic(Delegate a, Delegate b) => Delegate.Combine(a, b);
    }

    // Bass.BASS_ChannelStop(handle)
    public static class Holder1382
    {
        public static bool Call(int handle) => Bass.BASS_ChannelStop(handle);
    }

    // element.TranslatePoint(point, relativeTo)
    public static class Holder142
    {
        /// <summary>
        /// Throws InvalidOperationException when the two elements share no visual ancestor.
        /// </summary>
        public static Point Invoke(UIElement element, Point point, UIElement relativeTo) => element.TranslatePoint(point, relativeTo);
    }

    // new Uri(uriString)
    public static class Holder143
    {
        /// <summary>
        /// A relative or malformed string throws UriFormatException.
        /// </summary>
        public static Uri Call(string uriString) => new Uri(uriString);
    }

    // Bass.BASS_Stop()
    public static class Holder148
    {
        /// <summary>
        /// Stops output for all channels at once, not for a single stream.
        /// </summary>
        public static bool Call() => Bass.BASS_Stop();
    }
}
