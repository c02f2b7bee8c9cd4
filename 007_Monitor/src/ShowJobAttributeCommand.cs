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
            JobAttributeDialogWindow window = CreateDialogWindowFromMoniWindowBase();
            if (window != null)
            {
                window.ShowDialog();
            }
        }

        /// <summary>
        /// 从监控窗口创建属性对话框
        /// </summary>
        /// <returns>属性对话框</returns>
        JobAttributeDialogWindow CreateDialogWindowFromMoniWindowBase()
        {
            JobAttributeDialogWindow window = null;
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
                // A page whose type is Modul must be a UserControlGraphMoni; any other control
                // would make the MModul access throw.
                CData_Modul modul = (moniPage as UserControlGraphMoni).MModul;
                CData_Job selectdJob = modul.DataContainer_Job.SelectedJob;
                if (selectdJob == null)
                {
                    return null;
                }
                window = new JobAttributeDialogWindow(selectdJob);
                 
            }
            //如果是作业监控
            else if (moniPage.PageType == EMoniWindowsType.MoniJob)
            {
                CData_Job job = (moniPage as UserControlJobMoni).SelectItem as CData_Job;
                if (job == null)
                {
                    return null;
                }
                window = new JobAttributeDialogWindow(job);
            }
            // Any other page type leaves window null, so Run shows nothing and CanExecute is
            // false.
            return window;
        }

        /// <summary>
        /// Enablement builds a dialog with the same null checks Run uses, so the two always agree.
        /// </summary>
        public override bool CanExecute
        {
            get
            {
                JobAttributeDialogWindow window = CreateDialogWindowFromMoniWindowBase();
                return (window != null);
            }
        }
    }
}
