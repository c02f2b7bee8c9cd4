using CIRData;
using Monitor.Model;
using Monitor.UI;
using CIRPub;
using WPF.MDI;

namespace Monitor
{
    /// <summary>
    /// 新建全应用流程监控窗口。
    /// </summary>
    public class NewPageFlowMoniCommand : MonitorCommand
    {
        protected override void RunWithReport()
        {
            CIRMdiChild mdiChild = Global.MainForm.MMdiManager.CurrMidChild as CIRMdiChild;
            if (mdiChild != null)
            {
                MoniWindowBase moni = mdiChild.GetCurrPage();
                // Only a MoniApp page is used, and its selected row must be an app total row; that
                // app's name scopes the new flow page in the same child window.
                if (moni != null && moni.PageType == EMoniWindowsType.MoniApp)
                {
                    DataClassJobStateTotal<CData_App> app = moni.SelectItem as DataClassJobStateTotal<CData_App>;
                    if (app == null)
                    {
                        return;
                    }
                    UserControlFlowMoni flow = new UserControlFlowMoni();
                    flow.AppName = app.Info.AppName;
                    mdiChild.NewPage(flow);
                }
            }
        }
    }
}
