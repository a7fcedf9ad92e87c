using System;
using System.Windows.Controls;

namespace App
{
    /// <summary>
    /// One track row of the list. MainWindow reuses the rows as the list scrolls; the row index
    /// is kept in TabIndex and the track's path in ToolTip.
    /// </summary>
    public partial class PageElement : UserControl
    {
        public PageElement()
        {
            InitializeComponent();
        }

        /// <summary>The song's id in the database.</summary>
        public int ItemId { get; set; }

        /// <summary>The song's title, which sharing and comments send.</summary>
        public string ItemKey { get; set; }

        /// <summary>
        /// The path of the track the row shows, so a row converts to its path.
        /// </summary>
        public override string ToString()
        {
            return Convert.ToString(ToolTip);
        }
    }
}
