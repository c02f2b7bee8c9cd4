using Monitor.UI;
using CIRData;
using WPF.MDI;

namespace Monitor
{
    /// <summary>
    /// 资源查询页右键菜单: opens a 模块监控 window for the selected project or flow row.
    /// </summary>
    public class NewModulMoniFromCIRContextMenuResourceQueryPageCommand : MonitorCommand
    {
        protected override void RunWithReport()
        {
            UserControlModulMoni page = CreateMdiWindowFromCIRContextMenuResourceQueryPage();

            if (page != null)
            {
                Global.MainForm.MMdiManager.AddMoniWind(page);
            }
        }

        private UserControlModulMoni CreateMdiWindowFromCIRContextMenuResourceQueryPage()
        {
            UserControlModulMoni page = null;

            MdiChild mdiChild = Global.MainForm.MMdiManager.CurrMidChild;
            if (mdiChild.Content.GetType() != typeof(UserControlResourceQuery)) return null;

            UserControlResourceQuery mResourcetree = mdiChild.Content as UserControlResourceQuery;
            if (mResourcetree == null) return null;

            if (mResourcetree.SelectItem == null) return null;

            if (mResourcetree.SelectItem.Tag is CData_App)
            {
                page = new UserControlModulMoni();
                page.AppName = mResourcetree.SelectItem.Name;
            }
            else if (mResourcetree.SelectItem.Tag is CData_Flow)
            {
                CData_Flow flowInfo = mResourcetree.SelectItem.Tag as CData_Flow;

                page = new UserControlModulMoni();
                page.AppName = flowInfo.AppName;
                page.FlowName = flowInfo.FlowName;
            }

            if (page != null)
                Global.MainForm.MResourceTree.SelectedItem = mResourcetree.SelectItem.Tag;

            return page;
        }
    }
}
