/*
 * Shows the attribute dialog for the flow selected in the current MDI window. The dialog is modal,
 * so Run returns only after it closes, and nothing is shown when no flow is selected.
 */
using WPF.MDI;
using System.Windows;
using Monitor.UI;
using CIRData;

namespace Monitor
{
    /// <summary>
    /// 从界面上获得流程属性
    /// </summary>
    public class ShowFlowAttributeFromMoniPageCommand : Monitor.Control.MdiFlowCommandBase
    {
        public override void Run()
        {
            CData_Flow mCData_Flow = GetSelectedFlowFromMdi();
            if (mCData_Flow != null)
            {
                FlowAttributeDialogWindow dialog = new FlowAttributeDialogWindow(mCData_Flow);
                dialog.ShowDialog();
            }
        }
    }
}
