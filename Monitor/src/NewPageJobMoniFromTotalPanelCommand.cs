/*
 * Opens a job monitoring page in the active MDI child. The page is scoped to the app, flow and
 * module of the current page and filtered by the state chosen in that page's total panel. Nothing
 * happens when the active child is not a CIRMdiChild or has no current page.
 */
using System.Collections.Generic;
using WPF.MDI;
using Monitor.UI;
using Monitor.Model;
using CIRData;
using CIRPub;

namespace Monitor
{
    /// <summary>
    /// 新建作业监控界面命令of作业总计面板实体，根据当前用户选择的过滤条件设定界面参数。
    /// </summary>
    public class NewPageJobMoniFromTotalPanelCommand : MonitorCommand
    {
        protected override void RunWithReport()
        {
            CIRMdiChild cirChild = Global.MainForm.MMdiManager.CurrMidChild as CIRMdiChild;
            if (cirChild != null)
            {
                MoniWindowBase moniBase = cirChild.GetCurrPage();
                if (moniBase == null)
                {
                    return;
                }
                UserControlJobMoni page = new UserControlJobMoni();
                // Holds the state categories the new page will show.
                List<EMoniJobStateType> list = new List<EMoniJobStateType>();
                // AllState expands to all six state categories so every job shows; any other choice
                // filters to that single state.
                if (moniBase.TotalPanelSelectedState == EMoniJobStateType.AllState)
                {
                    list.Add(EMoniJobStateType.Error);
                    list.Add(EMoniJobStateType.Fail);
                    list.Add(EMoniJobStateType.Norun);
                    list.Add(EMoniJobStateType.Other);
                    list.Add(EMoniJobStateType.Running);
                    list.Add(EMoniJobStateType.Success);
                }
                else
                {
                    list.Add(moniBase.TotalPanelSelectedState);
                }
                page.MoniJobStateList = list;
                // The scoping values are copied from the current page, so the job page narrows to
                // the same app, flow and module.
                page.AppName = moniBase.AppName;
                page.FlowName = moniBase.FlowName;
                page.ModulName = moniBase.ModulName;
                // The job page is added to the same child window as the page it came from.
                cirChild.NewPage(page);
            }
        }
    }
}
