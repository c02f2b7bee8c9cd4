/*
 * Opens a monitoring page for the item selected in the resource query page shown in the current
 * MDI child. The item's Tag type decides which app, flow and module names filter the page. The
 * page itself comes from the overridable NewPage, and on success the main resource tree selection
 * moves to the same item.
 */
using Monitor.UI;
using CIRData;
using WELVEMEX;
using WPF.MDI;

namespace Monitor
{
    public class NewJobMoniFromCIRContextMenuResourceQueryPageCommand : MonitorCommand
    {
        protected override void RunWithReport()
        {
            MoniWindowBase page = CreateMdiWindowFromCIRContextMenuResourceQueryPage();

            if (page != null)
            {
                Global.MainForm.MMdiManager.AddMoniWind(page);
            }
        }

        /// <summary>
        /// The page opened; the 模块监控 and 标签监控 entries open their own page with the same
        /// filter.
        /// </summary>
        protected virtual MoniWindowBase NewPage()
        {
            return new UserControlJobMoni();
        }

        private MoniWindowBase CreateMdiWindowFromCIRContextMenuResourceQueryPage()
        {
            MoniWindowBase page = null;

            MdiChild mdiChild = Global.MainForm.MMdiManager.CurrMidChild;
            // The exact type is compared, so content of any derived type also yields no page.
            if (mdiChild.Content.GetType() != typeof(UserControlResourceQuery)) return null;

            UserControlResourceQuery resourceQuery = mdiChild.Content as UserControlResourceQuery;
            if (resourceQuery == null) return null;

            if (resourceQuery.SelectItem == null) return null;

            if (resourceQuery.SelectItem.Tag is CData_App)
            {
                page = NewPage();
                // For an app the name comes from the selected item itself rather than from the
                // tagged object.
                page.AppName = resourceQuery.SelectItem.Name;
            }
            else if (resourceQuery.SelectItem.Tag is CData_Flow)
            {
                CData_Flow flowInfo = resourceQuery.SelectItem.Tag as CData_Flow;
                if (flowInfo == null) return null;

                page = NewPage();
                page.AppName = flowInfo.AppName;
                page.FlowName = flowInfo.FlowName;
            }
            else if (resourceQuery.SelectItem.Tag is CData_Modul)
            {
                CData_Modul modulinfo = resourceQuery.SelectItem.Tag as CData_Modul;
                if (modulinfo == null) return null;

                page = NewPage();
                page.AppName = modulinfo.AppName;
                page.FlowName = modulinfo.FlowName;
                page.ModulName = modulinfo.ModulName;
            }

            // The tree is synced only after a page exists, so the selection stays unchanged when
            // the tag matched none of the three types.
            if (page != null)
                Global.MainForm.MResourceTree.SelectedItem = resourceQuery.SelectItem.Tag;

            return page;

        }
    }
}
