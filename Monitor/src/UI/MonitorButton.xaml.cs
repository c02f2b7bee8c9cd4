/*
 * Button subclass whose constructor sets a default size of 80 by 22 units.
 */
using System.Windows;
using System.Windows.Controls;
using WELVEMEX;

namespace Monitor.UI
{
    public class MonitorButton : CIRButton
    {
        public MonitorButton()
        {
            Width = 80;
            Height = 22;
        }
    }
}
