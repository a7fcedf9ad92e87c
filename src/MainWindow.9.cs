/*
 * Recolors the backdrops of up to two thumbnails, the ones at fallbackIndex and currentIndex, each
 * mapped to a panel child by subtracting baseIndex. A backdrop gets brushTimeline when its row's
 * path value converts to true, otherwise the brush BrushForParity returns for its index.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace App
{
    public partial class MainWindow : Window, IComponentConnector
    {
        private void RenderRows()
        {
            try
            {
                if (fallbackIndex >= baseIndex)
                {
                    if (fallbackIndex < lastIndex)
                    {
                        var row = dataSet.Tables[columnName].Rows[fallbackIndex];
                        StackPanel myStackPanel = this.thumbnailPanel;
                        // Panel children start at baseIndex, so row 12 with baseIndex 10 is child
                        // 2.
                        var child = (myStackPanel.Children[fallbackIndex - baseIndex]) as PageElement;
                        if (Convert.ToBoolean(row["path"]))
                        {
                            child.Backdrop.Background = brushTimeline;
                        }
                        else
                        {
                            child.Backdrop.Background = BrushForParity(fallbackIndex);
                        }
                    }
                }
                
                // Both bounds are inclusive here, while the fallbackIndex check above excludes
                // lastIndex.
                if((currentIndex>=baseIndex)&(currentIndex<=lastIndex))
                {
                    var row = dataSet.Tables[columnName].Rows[currentIndex];
                    var child = (this.thumbnailPanel.Children[currentIndex - baseIndex]) as PageElement;
                    if (Convert.ToBoolean(row["path"]))
                    {
                        child.Backdrop.Background = brushTimeline;
                    }
                    else
                    {
                        child.Backdrop.Background = BrushForParity(currentIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from the fallbackIndex block, ends the method
                // before the remaining recolor and is only logged.
                errorLog.Log(ex);
            }
        }
    }
}
