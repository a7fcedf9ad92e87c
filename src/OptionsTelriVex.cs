using System.Windows.Media;

namespace App
{
    /// <summary>The colours of the options navigation list (NavigationPanel).</summary>
    public static class OptionsTelriVex
    {
        /// <summary>An item under the mouse.</summary>
        public static Color MENU_SPECIALCOLOR_PLAYLIST_HOVER()
        {
            return Color.FromRgb(0xE5, 0xF1, 0xFB);
        }

        /// <summary>The selected item while the list has focus.</summary>
        public static Color MENU_SPECIALCOLOR_PLAYLIST_LIST_HOVERBACKGROUND()
        {
            return Color.FromRgb(0xCC, 0xE8, 0xFF);
        }

        /// <summary>Items without the mouse, and the selected item once the list lost focus.</summary>
        public static Color MENU_SPECIALCOLOR_PLAYLIST_NO_FOCUS()
        {
            return Color.FromRgb(0xF0, 0xF0, 0xF0);
        }
    }
}
