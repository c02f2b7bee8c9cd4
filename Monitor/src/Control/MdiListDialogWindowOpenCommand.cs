/*
 * Opens the MDI window list dialog through the main form's monitor menu.
 */
using System.Windows;
using System.Windows.Controls;

using CIRPub;
using CIRData;
using CIRComm;

namespace Monitor.Control
{
    public class MdiListDialogWindowOpenCommand : MonitorCommand
    {
        public override void Run()
        {
            Global.MainForm.MMonitorMenu.OpenMdiListDialogWindow();
        }
    }
}
