/*
 * User control whose only behaviour is an opaque background of RGB 41, 57, 85; starting from
 * Colors.Black supplies full alpha before the three channels are overwritten.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using CIRData;
using CIRResources;
using WELVEMEX;
using System.Windows.Media.Animation;
using Monitor.Control;

namespace Monitor.UI
{
    public class MonitorStatusBar : UserControl
    {

       

        public MonitorStatusBar()
        {
            Color background = Colors.Black;
            background.R = 41;
            background.G = 57;
            background.B = 85;
            this.Background = new SolidColorBrush(background);

        }
    }
}
