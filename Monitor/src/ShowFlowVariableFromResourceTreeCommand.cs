/*
 * Opens a modal flow-variable dialog for the flow behind the resource tree selection. A selected
 * flow is used directly, while a module or job is resolved to its flow by app name and flow name
 * through Global.CIRData.
 */
using CIRComm;
using CIRData;
using CIRResources;
using Monitor.UI;

namespace Monitor
{
    public class ShowFlowVariableFromResourceTreeCommand : MonitorCommand
    {
        CData_Flow mFlow;
        public override void Run()
        {
            object currentItem = Global.MainForm.MResourceTree.SelectedItem;
            if (currentItem is CData_Flow)
            {
                mFlow = currentItem as CData_Flow;
            }
            else if (currentItem is CData_Modul)
            {
                CData_Modul modul = currentItem as CData_Modul;
                mFlow = Global.CIRData.GetDataObject_Flow(modul.AppName, modul.FlowName);
            }
            else if (currentItem is CData_Job)
            {
                CData_Job job = currentItem as CData_Job;
                mFlow = Global.CIRData.GetDataObject_Flow(job.AppName, job.FlowName);
            }

            if (mFlow == null)
            {
                return;
            }

            FlowVariableDialogWindow window = new FlowVariableDialogWindow(mFlow);
            window.ShowDialog();

            // mFlow is a field and only matching selection types assign it, so clearing it here
            // stops a later run with a different selection from reopening this flow.
            mFlow = null;
        }

    }
}
