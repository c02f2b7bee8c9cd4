/*
 * Opens a monitoring-label page filtered by what is selected in the resource tree. CanExecute and
 * CreateWindowFromResourceTree test the same three types, so an enabled run normally gets a page.
 * The page itself comes from the virtual NewPage, so a subclass can swap the page type and keep
 * the filter logic.
 */
using Monitor.UI;
using CIRData;
using WPF.MDI;


namespace Monitor
{
    /// <summary>
    /// 新建监控标签监控命令
    /// </summary>
    public class NewMoniTitleMoniCommand : MonitorCommand
    {
        protected override void RunWithReport()
        {
            MoniWindowBase wind = CreateWindowFromResourceTree();
            if (wind != null)
            {
                Global.MainForm.MMdiManager.AddMoniWind(wind);
            }
        }

        /// <summary>
        /// The page opened; NewModulMoniCommand opens a module page with the same filter.
        /// </summary>
        protected virtual MoniWindowBase NewPage()
        {
            return new UserControlMoniTitleMoni();
        }

        /// <summary>
        /// 从资源树节点新建监控标签监控
        /// </summary>
        /// <returns></returns>
        private MoniWindowBase CreateWindowFromResourceTree()
        {
            MoniWindowBase wind = null;
            object selectedObj = Global.MainForm.MResourceTree.SelectedItem;
            // The root selection gives an unfiltered page, an app sets AppName, and a flow sets
            // both AppName and FlowName. Any other selection returns null and nothing is added.
            if (selectedObj is CIRData.CIRData)
            {
                wind = NewPage();
            }
            else if (selectedObj is CData_App)
            {
                CData_App cApp = selectedObj as CData_App;
                wind = NewPage();
                wind.AppName = cApp.AppName;
            }
            else if (selectedObj is CData_Flow)
            {
                CData_Flow cFLow = selectedObj as CData_Flow;
                wind = NewPage();
                wind.AppName = cFLow.AppName;
                wind.FlowName = cFLow.FlowName;
            }
            return wind;
        }

        public override bool CanExecute
        {
            get
            {
                object selectedObj = Global.MainForm.MResourceTree.SelectedItem;

                // Keep this list in step with the branches in CreateWindowFromResourceTree.
                return selectedObj is CIRData.CIRData || 
                    selectedObj is CData_App ||
                    selectedObj is CData_Flow;
            }
        }
    }
}
