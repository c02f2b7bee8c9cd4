/*
 * Opens a new graph monitor page in the active CIRMdiChild, for the item selected on its current
 * page. From a flow monitor the graph starts at the flow's start module. From a module monitor it
 * shows the selected module. Other page types, or no selection, add no page.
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
    /// 新建一个图形监控命令
    /// </summary>
    public class NewPageGraphMoniCommand : MonitorCommand
    {
        /// <summary>
        /// 为子窗口新建图形监控命令对象
        /// </summary>
        protected override void RunWithReport()
        {
            CIRMdiChild cirMdiChild = Global.MainForm.MMdiManager.CurrMidChild as CIRMdiChild;
            if (cirMdiChild == null)
            {
                return;
            }
            MoniWindowBase mwb = cirMdiChild.GetCurrPage();

            // The page type decides which row type SelectItem holds, and so which cast below
            // applies.
            if (mwb.PageType == EMoniWindowsType.MoniFlow)
            {
                //从流程监控中双击进入图行监控
                DataClassJobStateTotal<CData_Flow> data = mwb.SelectItem as DataClassJobStateTotal<CData_Flow>;
                if (data == null)
                {
                    return;
                }
                CData_Flow flow = data.Info;
                // A graph page needs a module to draw, so a flow without a start module opens
                // nothing.
                if (flow.StartModul == null)
                {
                    return;
                }

                UserControlGraphMoni ds = new UserControlGraphMoni();
                ds.MModul = flow.StartModul;
                // The module is set before the page is added, so the new page already has the
                // module when the child window receives it.
                cirMdiChild.NewPage(ds);
            }
            else if (mwb.PageType == EMoniWindowsType.MoniModul)
            {
                //从模块监控中双击进入图行监控
                DataClassJobStateTotal<CData_Modul> data = mwb.SelectItem as DataClassJobStateTotal<CData_Modul>;
                if (data == null)
                {
                    return;
                }
                CData_Modul modul = data.Info;
                if (modul == null)
                {
                    return;
                }

                UserControlGraphMoni ds = new UserControlGraphMoni();
                ds.MModul = modul;
                cirMdiChild.NewPage(ds);
            }
        }
    }
}
