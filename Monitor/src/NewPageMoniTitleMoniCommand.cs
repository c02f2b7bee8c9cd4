/*
 * Opens a new tag monitor page in the active CIRMdiChild, scoped to the item selected on its
 * current page. A flow row sets both the application and flow name. An application row sets only
 * the application name, and a module row sets only the module name. Other page types, or no
 * selection, add no page.
 */
using System.Windows;
using WELVEMEX;
using CIRData;
using WPF.MDI;
using Monitor.Model;
using Monitor.UI;

namespace Monitor
{
    /// <summary>
    /// 新建一个标签监控命令
    /// </summary>
    public class NewPageMoniTitleMoniCommand : MonitorCommand
    {
        /// <summary>
        /// 为子窗口新建标签监控命令对象
        /// </summary>
        protected override void RunWithReport()
        {
            CIRMdiChild cirMdiChild = Global.MainForm.MMdiManager.CurrMidChild as CIRMdiChild;
            if (cirMdiChild == null)
            {
                return;
            }
            MoniWindowBase mwb = cirMdiChild.GetCurrPage();
            // A window with no current page has no selection to scope the tag monitor, so the
            // command stops here.
            if (mwb == null)
            {
                return;
            }

            if (mwb.PageType == EMoniWindowsType.MoniFlow)
            {
                DataClassJobStateTotal<CData_Flow> data = mwb.SelectItem as DataClassJobStateTotal<CData_Flow>;
                if (data == null)
                {
                    return;
                }
                UserControlMoniTitleMoni ds = new UserControlMoniTitleMoni();
                // Both names are copied so that the new page is limited to this one flow within
                // its application.
                ds.AppName = data.Info.AppName;
                ds.FlowName = data.Info.FlowName;
                cirMdiChild.NewPage(ds);
            }
            else if (mwb.PageType == EMoniWindowsType.MoniApp)
            {
                DataClassJobStateTotal<CData_App> data = mwb.SelectItem as DataClassJobStateTotal<CData_App>;
                if (data == null)
                {
                    return;
                }
                UserControlMoniTitleMoni ds = new UserControlMoniTitleMoni();
                // Only the application name is set, so the flow name keeps whatever value a new
                // tag monitor page starts with.
                ds.AppName = data.Info.AppName;
                cirMdiChild.NewPage(ds);
            }
            else if (mwb.PageType == EMoniWindowsType.MoniModul)
            {
                DataClassJobStateTotal<CData_Modul> data = mwb.SelectItem as DataClassJobStateTotal<CData_Modul>;
                if (data == null)
                {
                    return;
                }
                UserControlMoniTitleMoni ds = new UserControlMoniTitleMoni();
                // Only the module name is set; the application and flow names keep their starting
                // values.
                ds.ModulName = data.Info.ModulName;
                cirMdiChild.NewPage(ds);
            }
        }
    }
}
