/*
 * Builds a flow monitoring page from the resource tree selection and hands it to the MDI manager.
 * Any other selection yields no page, so nothing is added.
 */
using Monitor.UI;
using CIRData;

namespace Monitor
{
    /// <summary>
    /// 新建流程监控窗口: from the resource tree selection, the root for every project or a
    /// project for its own flows.
    /// </summary>
    public class NewFlowMoniCommand : MonitorCommand
    {
        protected override void RunWithReport()
        {
            UserControlFlowMoni wind = CreateWindowFromResourceTree();
            if (wind != null)
            {
                Global.MainForm.MMdiManager.AddMoniWind(wind);
            }
        }

        private UserControlFlowMoni CreateWindowFromResourceTree()
        {
            UserControlFlowMoni wind = null;
            object selectedObj = Global.MainForm.MResourceTree.SelectedItem;
            // The root data object gives a page with no AppName set; a project sets AppName to its
            // own name.
            if (selectedObj is CIRData.CIRData)
            {
                wind = new UserControlFlowMoni();
            }
            else if (selectedObj is CData_App)
            {
                CData_App cApp = selectedObj as CData_App;
                wind = new UserControlFlowMoni();
                wind.AppName = cApp.AppName;
            }
            return wind;
        }

        /// <summary>
        /// Tests the same two types as CreateWindowFromResourceTree, so the two must be changed
        /// together or the command may be enabled yet open nothing.
        /// </summary>
        public override bool CanExecute
        {
            get
            {
                object selectedObj = Global.MainForm.MResourceTree.SelectedItem;
                return selectedObj is CIRData.CIRData || selectedObj is CData_App;
            }
        }
    }
}
