/*
 * Adds a new UserControlAppMoni page to the MDI manager. The command is enabled only while the
 * root CIRData object is selected in the resource tree.
 */
using WPF.MDI;
using System.Windows;
using Monitor.UI;
using CIRData;

namespace Monitor
{
    /// <summary>
    /// 新建工程监控命令
    /// </summary>
    public class NewAppMoniCommand : MonitorCommand
    {
        public override bool CanExecute
        {
            get
            {
                object selectedObj = Global.MainForm.MResourceTree.SelectedItem;
                return selectedObj is CIRData.CIRData;
            }
        }

        protected override void RunWithReport()
        {
            UserControlAppMoni wind = new UserControlAppMoni();
            Global.MainForm.MMdiManager.AddMoniWind(wind);            
        }
    }
}
