/*
 * Command that closes the active MDI child through the main window's MdiManager; CanExecute is
 * true only while the MDI container holds at least one child.
 */
using System.Windows;
using CIRData;
using WELVEMEX;
using Monitor.Properties;

namespace Monitor.Control
{
    public class MdiCloseCurrentCommand : MonitorCommand
    {
        public override void Run()
        {
            Global.MainForm.MMdiManager.CloseCurrent();
        }
        public override bool CanExecute
        {
            get
            {
                return Global.MainForm.MMdiManager.MMdiContainer.Children.Count > 0;
            }
        }
    }
}
