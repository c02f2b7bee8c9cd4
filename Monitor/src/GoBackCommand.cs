/*
 * Asks the topmost MDI child to go back. Nothing happens when there is no top child or when it is
 * not a CIRMdiChild.
 */
using WPF.MDI;

namespace Monitor
{ 
    public class GoBackCommand : MonitorCommand
    { 
        public override void Run()
        {
            CIRMdiChild tCIRMdiChild = Global.MainForm.MMdiManager.MMdiContainer.GetTopChild() as CIRMdiChild;
            if (tCIRMdiChild != null)
            {
                tCIRMdiChild.GoBack();
            }
 
        }
    }
}
