/*
 * Puts the main window into fullscreen mode, and reports the command as executable only while the
 * main window is not already fullscreen.
 */
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using WPF.MDI;
using CIRResources;
using WELVEMEX;

namespace Monitor.Control
{
    public class SystemFullscreenCommand : MonitorCommand
    {
        public override void Run()
        {
            Global.MainForm.Fullscreen = true;
        }

        public override bool CanExecute
        {
            get
            {
                return !Global.MainForm.Fullscreen;
            }
        }
    }
}
