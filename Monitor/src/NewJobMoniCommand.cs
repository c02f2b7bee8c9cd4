/*
 * Opens a job monitoring page filtered by whatever is selected in the main resource tree. The
 * selection's type decides how many name filters the page gets. CanExecute accepts the same four
 * types, so the command is enabled only when a page can be built.
 */
using CIRData;
using CIRPub;
using Monitor.UI;
using WELVEMEX;

namespace Monitor
{
    public class NewJobMoniCommand : MonitorCommand
    {
        protected override void RunWithReport()
        {
            UserControlJobMoni page = CreateWindowFromResourceTree();

            if (page != null)
            {
               Global.MainForm.MMdiManager.AddMoniWind(page);
            }
        }

        private UserControlJobMoni CreateWindowFromResourceTree()
        {
            UserControlJobMoni page = null;

            object selectItem = Global.MainForm.MResourceTree.SelectedItem;

            // The root data object gives an unfiltered page.
            if (selectItem is CIRData.CIRData)
            {
                page = new UserControlJobMoni();
            }
            else if (selectItem is CData_App)
            {
                CData_App appInfo = selectItem as CData_App;
                page = new UserControlJobMoni();
                page.AppName = appInfo.AppName;
            }
            else if (selectItem is CData_Flow)
            {
                // A flow sets both the app and flow names, and a module adds its module name as
                // well; each level narrows the page one step further.
                CData_Flow flowInfo = selectItem as CData_Flow;
                page = new UserControlJobMoni();
                page.AppName = flowInfo.AppName;
                page.FlowName = flowInfo.FlowName;
            }
            else if (selectItem is CData_Modul)
            {
                CData_Modul modulinfo = selectItem as CData_Modul;
                page = new UserControlJobMoni();
                page.AppName = modulinfo.AppName;
                page.FlowName = modulinfo.FlowName;
                page.ModulName = modulinfo.ModulName;
            }

            // The page stays null for any other selection, and then no window is added.
            return page;
        }

        public override bool CanExecute
        {
            get
            {
                object selectItem = Global.MainForm.MResourceTree.SelectedItem;
                if (selectItem is CData_App || selectItem is CData_Flow || selectItem is CData_Modul || selectItem is CIRData.CIRData)
                    return true;
                else
                    return false;
            }
        }
    }
}
