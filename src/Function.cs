using System;
using System.Windows.Controls;

namespace App
{
    public static class Function
    {
        /// <summary>The panel's Tag as text ("" when it has none).</summary>
        public static string get_str_fromUI(StackPanel panel)
        {
            return Convert.ToString(panel.Tag);
        }
    }
}
