/*
 * Tiles the open MDI children vertically; the command is disabled while the MDI container has no
 * children.
 */
using CIRData;
using CIRComm;

namespace Monitor.Control
{
    public class MdiVerticalCommand : MonitorCommand
    {
        public override void Run()
        {
            Global.MainForm.MMdiManager.Vertical();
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
