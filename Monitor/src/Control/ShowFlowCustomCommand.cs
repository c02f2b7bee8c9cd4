/*
 * Takes the flow selected in the MDI area and opens a modal customisation dialog bound to that
 * flow; with no selected flow the command returns without opening anything.
 */
using System.Windows;
using CIRPub;
using CIRData;

namespace Monitor.Control
{
    public class ShowFlowCustomCommand : MdiFlowCommandBase
    {
        public override void Run()
        {
            CData_Flow tFlow = GetSelectedFlowFromMdi();
            if (tFlow == null)
            {
                return;
            }

            Monitor.UI.FlowCustomDialogWindow customWindow = new UI.FlowCustomDialogWindow();
            customWindow.MTreeFlow = tFlow;
            customWindow.ShowDialog();
            if (customWindow.JobList == null)
            {
                return;
            }
        }

    }
}
