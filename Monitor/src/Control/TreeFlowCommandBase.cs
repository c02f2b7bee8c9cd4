/*
 * Base class for commands on the flow selected in the resource tree. It resolves the selected item
 * to its flow, and CanExecute disables the command when none is found.
 */
using CIRData;

namespace Monitor.Control
{
    /// <summary>
    /// 资源树中选中流程的命令基类
    /// </summary>
    public class TreeFlowCommandBase : MonitorCommand
    {
        public override bool CanExecute
        {
            get { return GetSelectedFlow() != null; }
        }

        /// <summary>
        /// A module or job is turned into its flow by looking up its AppName and FlowName. Any
        /// other selection, or no selection, returns null.
        /// </summary>
        public virtual CData_Flow GetSelectedFlow()
        {
            CData_Flow df = null;
            object selected = Global.MainForm.MResourceTree.SelectedItem;
            if (selected is CData_Flow)
            {
                df = selected as CData_Flow;
            }
            else if (selected is CData_Modul)
            {
                CData_Modul dm = selected as CData_Modul;
                df = Global.CIRData.GetDataObject_Flow(dm.AppName, dm.FlowName);
            }
            else if (selected is CData_Job)
            {
                CData_Job dj = selected as CData_Job;
                df = Global.CIRData.GetDataObject_Flow(dj.AppName, dj.FlowName);
            }
            return df;
        }
    }
}
