/*
 * Opens a job monitoring page inside the current CIRMdiChild, filtered by the row selected on that
 * child's current page. The page's PageType decides which DataClassJobStateTotal<T> its SelectItem
 * must be. Missing parts stop the command quietly: no CIRMdiChild, no current page, a row of the
 * wrong type or an unhandled page type.
 */
using CIRData;
using Monitor.Model;
using WPF.MDI;
using Monitor.UI;

namespace Monitor
{
    /// <summary>
    /// 从当前监控页的选中行新建任务监控页: the jobs of the selected project, flow, module or
    /// label row open as a new page in the same child window.
    /// </summary>
    public class NewPageJobMoniFromCurrentItemCommand : MonitorCommand
    {
        protected override void RunWithReport()
        {
            // Children that are not CIRMdiChild, such as plain MdiChild windows, have no pages, so
            // the command returns.
            CIRMdiChild mMdiChild = Global.MainForm.MMdiManager.CurrMidChild as CIRMdiChild;
            if (mMdiChild == null)
            {
                return;
            }
            MoniWindowBase mCurrMoniWindow = mMdiChild.GetCurrPage();
            if (mCurrMoniWindow == null)
            {
                return;
            }
            UserControlJobMoni mJobMoni = null;
            // Each deeper page type copies one more filter level from the row's Info. A project
            // sets AppName, and a flow adds FlowName.
            if (mCurrMoniWindow.PageType == EMoniWindowsType.MoniApp)
            {
                DataClassJobStateTotal<CData_App> mTotal = mCurrMoniWindow.SelectItem as DataClassJobStateTotal<CData_App>;
                if (mTotal == null) return;
                mJobMoni = new UserControlJobMoni();
                mJobMoni.AppName = mTotal.Info.AppName;
            }
            else if (mCurrMoniWindow.PageType == EMoniWindowsType.MoniFlow)
            {
                DataClassJobStateTotal<CData_Flow> mTotal = mCurrMoniWindow.SelectItem as DataClassJobStateTotal<CData_Flow>;
                if (mTotal == null) return;
                mJobMoni = new UserControlJobMoni();
                mJobMoni.AppName = mTotal.Info.AppName;
                mJobMoni.FlowName = mTotal.Info.FlowName;
            }
            else if (mCurrMoniWindow.PageType == EMoniWindowsType.MoniModul)
            {
                DataClassJobStateTotal<CData_Modul> mTotal = mCurrMoniWindow.SelectItem as DataClassJobStateTotal<CData_Modul>;
                if (mTotal == null) return;
                mJobMoni = new UserControlJobMoni();
                mJobMoni.AppName = mTotal.Info.AppName;
                mJobMoni.FlowName = mTotal.Info.FlowName;
                mJobMoni.ModulName = mTotal.Info.ModulName;
            }
            else if (mCurrMoniWindow.PageType == EMoniWindowsType.MoniTitle)
            {
                DataClassJobStateTotal<DataClassMoniTitle> mTotal = mCurrMoniWindow.SelectItem as DataClassJobStateTotal<DataClassMoniTitle>;
                if (mTotal == null) return;
                mJobMoni = new UserControlJobMoni();
                mJobMoni.AppName = mTotal.Info.AppName;
                mJobMoni.FlowName = mTotal.Info.FlowName;
                mJobMoni.MoniTitle = mTotal.Info.MoniTitle;
            }
            // Other page types leave mJobMoni null, so no page is added.
            if (mJobMoni != null)
            {
                // Added to the same child window as another page, not as a new MDI window.
                mMdiChild.NewPage(mJobMoni);
            }
        }
    }
}
