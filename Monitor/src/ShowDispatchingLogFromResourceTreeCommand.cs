/*
 * Shows the dispatching log dialog for the flow behind the resource-tree selection. A flow is used
 * directly, while a module or a job is mapped to its flow through its app and flow names; any
 * other selection shows nothing.
 */
using CIRData;
using Monitor.UI;
using CIRPub;

namespace Monitor
{
    /// <summary>
    /// 显示调度进程文件。
    /// </summary>
    public class ShowDispatchingLogFromResourceTreeCommand : MonitorCommand
    {
        /// <summary>
        /// Holds the flow for one Run only, and is cleared at the end so a later run with an
        /// unrelated selection cannot reuse it.
        /// </summary>
        CData_Flow mFlow;
        public override void Run()
        {
            //获取点击项
            object item = Global.MainForm.MResourceTree.SelectedItem;
            if (item is CData_Flow)
            {
                mFlow =  item as CData_Flow;
            }
            else if (item is CData_Modul)
            {
                CData_Modul modul = item as CData_Modul;
                mFlow = Global.CIRData.GetDataObject_Flow(modul.AppName, modul.FlowName);
            }
            else if (item is CData_Job)
            {
                CData_Job job = item as CData_Job;
                mFlow = Global.CIRData.GetDataObject_Flow(job.AppName, job.FlowName);
            }
            if (mFlow == null)
            {
                return;
            }
            
            //合法性判断
            if (mFlow != null)
            {
                DispatchingLogDialogWindow window = new DispatchingLogDialogWindow(mFlow);
                // The dialog is modal, so the field is cleared only after it closes.
                window.ShowDialog();
            }

            //释放内存
            mFlow = null;
        }
    }
}
