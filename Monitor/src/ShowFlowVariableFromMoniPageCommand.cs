/*
 * Gets the flow selected in the MDI area and, if there is one, opens a modal dialog built for that
 * flow's variables.
 */
using CIRData;

namespace Monitor
{
    public class ShowFlowVariableFromMoniPageCommand : Monitor.Control.MdiFlowCommandBase
    {
        public override void Run()
        {
            CData_Flow mSelectedTreeFlow = this.GetSelectedFlowFromMdi();
            if (mSelectedTreeFlow == null)
            {
                return;
            }

            Monitor.UI.FlowVariableDialogWindow f = new UI.FlowVariableDialogWindow(mSelectedTreeFlow);
            f.ShowDialog();
        }
    }
}
