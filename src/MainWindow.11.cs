using System.Diagnostics;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Media.Media3D;
using System.Windows.Media.TextFormatting;
using System.Windows.Shapes;

namespace App
{
    public partial class MainWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector {
        private void MarkInitialized() {
            this.isShuffleEnabled = true;
        }
        
        private void ShutdownPlayer() {
            this.commandBindings.ScheduleTagUpdate();
        }
    }
}
