/*
 * Builds a graph monitoring page for a module taken from the resource tree selection and adds it
 * through the MDI manager. With any other selection it builds no page and adds nothing.
 */
using Monitor.UI;
using CIRData;

namespace Monitor
{
    /// <summary>
    /// 新建图形监控窗口: shows the module selected in the resource tree, or the start module of
    /// the selected flow.
    /// </summary>
    public class NewGraphMoniCommand : MonitorCommand
    {
        protected override void RunWithReport()
        {
            UserControlGraphMoni wind = CreateWindowFromResourceTree();
            if (wind != null)
            {
                Global.MainForm.MMdiManager.AddMoniWind(wind);
            }
        }

        private UserControlGraphMoni CreateWindowFromResourceTree()
        {
            UserControlGraphMoni wind = null;
            object selectedObj = Global.MainForm.MResourceTree.SelectedItem;
            // A module is shown directly, while a flow falls through to its StartModul.
            if (selectedObj is CData_Modul)
            {
                wind = new UserControlGraphMoni();
                wind.MModul = selectedObj as CData_Modul;
            }
            else if (selectedObj is CData_Flow)
            {
                wind = new UserControlGraphMoni();
                wind.MModul = (selectedObj as CData_Flow).StartModul;
            }
            return wind;
        }

        /// <summary>
        /// Must list the same types as CreateWindowFromResourceTree; otherwise the command is
        /// enabled but creates no window.
        /// </summary>
        public override bool CanExecute
        {
            get
            {
                object selectedObj = Global.MainForm.MResourceTree.SelectedItem;
                return selectedObj is CData_Modul || selectedObj is CData_Flow;
            }
        }
    }
}
