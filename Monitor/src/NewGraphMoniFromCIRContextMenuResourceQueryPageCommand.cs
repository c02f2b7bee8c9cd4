/*
 * Opens a graph-monitoring window for the item selected in the resource query page. The private
 * builder checks the current MDI child, takes a module from the selected item's tag and returns a
 * window, which the command then adds to the MDI manager. A wait text shows on the status bar
 * meanwhile.
 */
using Monitor.UI;
using CIRData;
using System.Windows;
using System.Windows.Controls;

namespace Monitor
{
    /// <summary>
    /// 从CIR资源综合查询右键菜单上跳转获得图形监控窗体
    /// </summary>
    public class NewGraphMoniFromCIRContextMenuResourceQueryPageCommand : MonitorCommand
    {
        protected override void RunWithReport()
        {
            Global.MainForm.MStatusBar.SetWaitText("正在加载...");
            //新建监控窗体
            UserControlGraphMoni wind = CreateMdiWindowFromCIRContextMenuResourceQueryPage();
            if (wind != null)
            {
                Global.MainForm.MMdiManager.AddMoniWind(wind);
            }
            Global.MainForm.MStatusBar.Reset();
        }

        /// <summary>
        /// 从CIR资源综合查询右键菜单上跳转获得图形监控窗体
        /// </summary>
        /// <returns></returns>
        private UserControlGraphMoni CreateMdiWindowFromCIRContextMenuResourceQueryPage()
        {
            //从右键菜单生成
            UserControlGraphMoni wind = null;
            WPF.MDI.MdiChild mdiChild = Global.MainForm.MMdiManager.CurrMidChild;
            // The exact-type comparison rejects any other content, including subclasses of
            // UserControlResourceQuery, and returns null so that no window opens.
            if (mdiChild.Content.GetType() != typeof(UserControlResourceQuery))
            {
                return null;
            }
            UserControlResourceQuery ct = mdiChild.Content as UserControlResourceQuery;
            if (ct == null)
            {
                return null;
            }
            if (ct.SelectItem == null)
            {
                return null;
            }

            // A module tag is shown directly and a flow tag is shown from its StartModul. Any
            // other tag leaves wind null.
            if (ct.SelectItem.Tag is CData_Modul)
            {
                CData_Modul modul = ct.SelectItem.Tag as CData_Modul;
                if (modul == null)
                {
                    return null;
                }
                wind = new UserControlGraphMoni();
                wind.MModul = modul;
            }
            else if (ct.SelectItem.Tag is CData_Flow)
            {
                CData_Flow flow = ct.SelectItem.Tag as CData_Flow;
                if (flow == null)
                {
                    return null;
                }
                wind = new UserControlGraphMoni();
                wind.MModul = flow.StartModul;
            }
            if (wind != null)
            {
                // Syncs the resource-tree selection to the chosen module or flow, but only when a
                // window will be opened.
                Global.MainForm.MResourceTree.SelectedItem = ct.SelectItem.Tag;
            }
 
            return wind;
        }
    }
}
