using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Media.Imaging;
using Un4seen.Bass.AddOn.Cd;

namespace App
{
    // One-call forwarders with descriptive names. Each stands for one plain operation; where a
    // class is called under several names, they do the same.

    public static class BitmapHelper
    {
        /// <summary>
        /// Height is in device-independent units (1/96 inch), not pixels. A 192-DPI image that is
        /// 200 pixels tall reports 100.
        /// </summary>
        public static double Invoke(BitmapSource bitmap) { return bitmap.Height; }
    }

    public static class BrushHolder
    {
        /// <summary>
        /// The shared Brushes instances are frozen, so callers cannot change this brush's colour.
        /// </summary>
        public static Brush Get() { return Brushes.Orange; }
    }

    public static class BrushListFactory
    {
        /// <summary>
        /// Returns a new empty list on every call, so no two callers share one.
        /// </summary>
        public static List<Brush> Call() { return new List<Brush>(); }
    }

    public static class ChildCounter
    {
        public static int Invoke(UIElementCollection children) { return children.Count; }
        public static int InvokeInstance(UIElementCollection children) { return Invoke(children); }
    }

    public static class ChildrenAccessor
    {
        public static UIElementCollection Invoke(Panel panel) { return panel.Children; }
        public static UIElementCollection InvokeInstance(Panel panel) { return Invoke(panel); }
    }

    public static class ColorHolder
    {
        public static System.Drawing.Color Get() { return System.Drawing.Color.White; }
    }

    // The element's Name.
    public static class CommandNames
    {
        public static string Invoke(FrameworkElement element) { return element.Name; }
        public static string Call(FrameworkElement element) { return Invoke(element); }
    }

    public static class DictionaryFactory
    {
        public static Dictionary<string, object> Call() { return new Dictionary<string, object>(); }
    }

    public static class EffectSetter
    {
        /// <summary>
        /// Passing null removes any effect already set on the element.
        /// </summary>
        public static void Invoke(UIElement element, Effect effect) { element.Effect = effect; }
    }

    public static class HoverBrushProvider
    {
        public static Brush Get() { return Brushes.White; }
        public static Brush InvokeStatic() { return Get(); }
    }

    public static class ImageHitTestSetter
    {
        public static void Invoke(UIElement element, bool visible) { element.IsHitTestVisible = visible; }
    }

    // Sets the window's Top: every caller passes a vertical position (MainWindow.7.xaml.cs centres
    // with the work-area height, ResizeAdorner passes newTop).
    public static class LeftSetter
    {
        public static void Call(Window window, double top) { window.Top = top; }
        public static void Invoke(Window window, double top) { Call(window, top); }
    }

    public static class MessageFormatter
    {
        public static string Call(string first, string second, string third) { return string.Concat(first, second, third); }
        public static string Invoke(string first, string second, string third) { return Call(first, second, third); }
        public static string InvokeStatic(string first, string second, string third) { return Call(first, second, third); }
    }

    // Removes the MouseEnter handler; StaticHolder139 adds it.
    public static class MouseEnterBinder
    {
        /// <summary>
        /// Removing a handler that was never added does nothing. It must be the same handler that
        /// StaticHolder139 added for anything to come off.
        /// </summary>
        public static void Invoke(UIElement element, MouseEventHandler handler) { element.MouseEnter -= handler; }
    }

    public static class NumberParser
    {
        /// <summary>
        /// Parsing uses the current culture, so "1,5" reads as 1.5 under a comma-decimal culture. A
        /// null string gives 0, and text that is not a number throws FormatException.
        /// </summary>
        public static double Call(string value) { return Convert.ToDouble(value); }
    }

    // The card's play/pause item: the main window's play button.
    public static class OpenCommand
    {
        public static void Invoke(MainWindow window, object sender, MouseButtonEventArgs e) { window.imgplay_MouseLeftButtonDown(sender, e); }
    }

    public static class PageOffsetHolder
    {
        /// <summary>
        /// The library returns the track length as an int; this widens it to double.
        /// </summary>
        public static double Call(int drive, int track) { return BassCd.BASS_CD_GetTrackLength(drive, track); }
    }

    public static class RowCounter
    {
        public static int Invoke(DataRowCollection rows) { return rows.Count; }
    }

    // The card's item left of play/pause: the main window's previous-page button.
    public static class SaveCommand
    {
        public static void Invoke(MainWindow window, object sender, MouseButtonEventArgs e) { window.Image_MouseLeftButtonDown_4(sender, e); }
    }

    public static class SizeNsCursor
    {
        public static Cursor Call() { return Cursors.SizeNS; }
    }

    public static class TextSearch
    {
        /// <summary>
        /// The search is culture-sensitive and returns -1 when value does not occur.
        /// </summary>
        public static int Invoke(string text, string value) { return text.IndexOf(value); }
    }
}
