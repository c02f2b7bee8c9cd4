using Monitor.UI;
using CIRData;

namespace Monitor
{
    /// <summary>
    /// 新建模块监控窗口: from the resource tree selection, the root, a project or a flow.
    /// </summary>
    public class NewModulMoniCommand : MonitorCommand
    {
        protected override void RunWithReport()
        {
            UserControlModulMoni wind = CreateWindowFromResourceTree();
            if (wind != null)
            {
                Global.MainForm.MMdiManager.AddMoniWind(wind);
            }
        }

        private UserControlModulMoni CreateWindowFromResourceTree()
        {
            UserControlModulMoni wind = null;
            object selectedObj = Global.MainForm.MResourceTree.SelectedItem;
            if (selectedObj is CIRData.CIRData)
            {
                wind = new UserControlModulMoni();
            }
            else if (selectedObj is CData_App)
            {
                CData_App cApp = selectedObj as CData_App;
                wind = new UserControlModulMoni();
                wind.AppName = cApp.AppName;
            }
            else if (selectedObj is CData_Flow)
            {
                CData_Flow cFlow = selectedObj as CData_Flow;
                wind = new UserControlModulMoni();
                wind.AppName = cFlow.AppName;
                wind.FlowName = cFlow.FlowName;
            }
            return wind;
        }

        public override bool CanExecute
        {
            get
            {
                object selectedObj = Global.MainForm.MResourceTree.SelectedItem;
                return selectedObj is CIRData.CIRData ||
                    selectedObj is CData_App ||
                    selectedObj is CData_Flow;
            }
        }
    }
}
