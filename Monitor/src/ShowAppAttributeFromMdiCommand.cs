/*
 * Finds a project in the active MDI child and opens its attribute dialog modally. It checks two
 * sources in turn: a resource query window's selected row, then the selected row of a project
 * monitoring page.
 */
using CIRData;
using Monitor.Model;
using Monitor.UI;
using WPF.MDI;

namespace Monitor
{
    /// <summary>
    /// 子窗口: shows the attributes of the project selected in the resource query window or on a
    /// project monitor page.
    /// </summary>
    public class ShowAppAttributeFromMdiCommand : MonitorCommand
    {
        public override void Run()
        {
            CData_App app = GetSelectedAppFromMdi();
            if (app != null)
            {
                new AppAttributeDialogWindow() { MApp = app }.ShowDialog();
            }
        }

        private CData_App GetSelectedAppFromMdi()
        {
            // Returns null when there is no active child.
            MdiChild mch = Global.MainForm.MMdiManager.CurrMidChild;
            if (mch == null)
            {
                return null;
            }

            //资源管理器子窗口
            UserControlResourceQuery resourceQuery = mch.Content as UserControlResourceQuery;
            if (resourceQuery != null)
            {
                // The row's Tag holds the found data object. Flow, module or job rows fail the
                // as-cast and give null, and so does a window with no selection.
                return resourceQuery.SelectItem == null ? null : resourceQuery.SelectItem.Tag as CData_App;
            }

            //工程监控子窗口
            CIRMdiChild cirm = mch as CIRMdiChild;
            // Only a project page (MoniApp) is searched, because only its rows carry a CData_App
            // as Info.
            if (cirm != null && cirm.GetCurrPage() != null && cirm.GetCurrPage().PageType == EMoniWindowsType.MoniApp)
            {
                DataClassJobStateTotal<CData_App> data = cirm.GetCurrPage().SelectItem as DataClassJobStateTotal<CData_App>;
                if (data != null)
                {
                    return data.Info;
                }
            }
            return null;
        }
    }
}
