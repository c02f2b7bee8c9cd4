/*
 * Shows the modal flow attribute dialog for the resource tree selection, resolving a selected
 * module or job to its flow by app and flow name.
 */
using CIRData;
using Monitor.UI;

namespace Monitor
{
    /// <summary>
    /// 在流程视图右侧树形显示流程属性
    ///</summary>
    public class ShowFlowAttributeFromResourceTreeCommand : MonitorCommand
    {
        CData_Flow mFlow;

        /// <summary>
        /// 命令执行
        ///</summary>
        public override void Run()
        {
            object selectItem = Global.MainForm.MResourceTree.SelectedItem;
            // Any other selected type leaves mFlow as it is. Since mFlow is cleared after each
            // dialog, that is normally null, so the method returns early.
            if (selectItem is CData_Flow) mFlow = selectItem as CData_Flow;
            else if (selectItem is CData_Modul)
            {
                CData_Modul mModul = selectItem as CData_Modul;
                mFlow = Global.CIRData.GetDataObject_Flow(mModul.AppName, mModul.FlowName);
            }
            else if (selectItem is CData_Job)
            {
                CData_Job mJob = selectItem as CData_Job;
                mFlow = Global.CIRData.GetDataObject_Flow(mJob.AppName, mJob.FlowName);
            }
            if (mFlow == null) return;
            new FlowAttributeDialogWindow(mFlow).ShowDialog();
            mFlow = null;
        }
    }
}
