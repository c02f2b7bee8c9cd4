using CIRData;
using System.Windows;
using System.Windows.Controls;
using Monitor.UI;
using CIRPub;
using WPF.MDI;

namespace Monitor
{
    /// <summary>
    /// Opens the job property dialog for the job selected in the active page, either a graph
    /// (Modul) page or a job list page.
    /// </summary>
    public class ShowJobAttributeCommand : MonitorCommand
    {
        public override void Run()
        {
            CData_Job job = GetJobFromMoniWindowBase();
            if (job != null)
            {
                new JobAttributeDialogWindow(job).ShowDialog();
            }
        }

        /// <summary>
        /// 从监控窗口取得所选任务
        /// </summary>
        /// <returns>所选任务</returns>
        CData_Job GetJobFromMoniWindowBase()
        {
            CData_Job selectedJob = null;
            //获得当前活动子窗口,仅处理CIRPage
            CIRMdiChild mdi = Global.MainForm.MMdiManager.CurrMidChild as CIRMdiChild;
            if (mdi == null)
            {
                return null;
            }
            //获取CIRPage中的监控窗口
            MoniWindowBase moniPage = mdi.GetCurrPage();
            if (moniPage == null)
            {
                return null;
            }
            //如果是过程监控
            if (moniPage.PageType == EMoniWindowsType.MoniGraph)
            {
                // A page whose type is MoniGraph must be a UserControlGraphMoni; any other control
                // would make the MModul access throw.
                CData_Modul modul = (moniPage as UserControlGraphMoni).MModul;
                CData_Job selectdJob = modul.DataContainer_Job.SelectedJob;
                if (selectdJob == null)
                {
                    return null;
                }
                selectedJob = selectdJob;
                 
            }
            //如果是作业监控
            else if (moniPage.PageType == EMoniWindowsType.MoniJob)
            {
                CData_Job job = (moniPage as UserControlJobMoni).SelectItem as CData_Job;
                if (job == null)
                {
                    return null;
                }
                selectedJob = job;
            }
            // Any other page type leaves selectedJob null, so Run shows nothing and CanExecute is
            // false.
            return selectedJob;
        }

        /// <summary>
        /// Enablement takes the job with the same null checks Run uses, so the two always agree;
        /// no dialog is built here, since every window built stays in Application.Windows.
        /// </summary>
        public override bool CanExecute
        {
            get
            {
                return GetJobFromMoniWindowBase() != null;
            }
        }
    }
}
