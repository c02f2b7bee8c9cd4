/*
 * Gets the selected flow of the current MDI page through the base helper and, when there is one,
 * shows its dispatching log in a modal dialog.
 */
using CIRData;
using Monitor.Control;

namespace Monitor
{
    public class ShowDispatchingLogCommand : MdiFlowCommandBase
    {
        public override void Run()
        {
            CData_Flow tFlow = GetSelectedFlowFromMdi();
            if (tFlow != null)
            {
                Monitor.UI.DispatchingLogDialogWindow dialog = new Monitor.UI.DispatchingLogDialogWindow(tFlow);
                dialog.ShowDialog();
            }
        }
    }
}
