/*
 * Finds the job selected in the active MDI child window; every job command uses this, both to
 * decide whether it is enabled and to act on that job. It checks a resource query page with a job
 * item selected first. It then checks a CIRMdiChild's current page, choosing the source by page
 * type. Null means no job applies.
 */
using System.Windows;
using WELVEMEX;
using WPF.MDI;
using CIRData;

namespace Monitor.Control
{
    /// <summary>
    /// 子窗口任务基类
    /// </summary>
    public class MdiJobCommandBase : MonitorCommand
    {
        /// <summary>
        /// 从选中的子窗口中获取选中的任务
        /// </summary>
        public CData_Job GetJobFromMdi()
        {
            MdiChild mch = Global.MainForm.MMdiManager.CurrMidChild;
            if (mch == null)
            {
                return null;
            }

            CData_Job selectedJob = null;

            //资源管理器子窗口
            UI.UserControlResourceQuery resourceQuery = mch.Content as UI.UserControlResourceQuery;
            // Only an item whose type is Job is accepted, so flows and modules selected in the
            // tree are ignored.
            if (resourceQuery != null && resourceQuery.SelectItem != null && resourceQuery.SelectItem.MoniObjectType == Model.MoniObjectType.Job)
            {
                selectedJob = resourceQuery.SelectItem.Tag as CData_Job;
                return selectedJob;
            }

            //流程图形监控子窗口
            WPF.MDI.CIRMdiChild cirm = Global.MainForm.MMdiManager.CurrMidChild as WPF.MDI.CIRMdiChild;
            if (cirm != null)
            {
                // A CIRMdiChild may have no current page, and that case falls through to null.
                MoniWindowBase owb = cirm.GetCurrPage();
                if (owb != null)
                {
                    if (owb.PageType == EMoniWindowsType.MoniGraph)
                    {
                        // On a graph monitor page the job comes from the shown module's job
                        // container, where the graph keeps its current selection.
                        CData_Modul tempModul = (owb as UI.UserControlGraphMoni).MModul;
                        selectedJob = tempModul.DataContainer_Job.SelectedJob;
                    }
                    else if (owb.PageType == EMoniWindowsType.MoniJob)
                    {
                        // On a job monitor page the selected row is the job itself, so its item is
                        // cast directly to a job.
                        selectedJob = (owb as UI.UserControlJobMoni).SelectItem as CData_Job;
                    }
                }
            }

            return selectedJob;
        }

        /// <summary>
        /// 重写命令执行策略
        /// </summary>
        public override bool CanExecute
        {
            get
            {
                // The command is enabled only while the lookup above finds a job.
                return GetJobFromMdi() != null;
            }
        }
    }
}
