/*
 * Opens a monitor one level below the resource tree selection by running the matching command from
 * Commands. Root data opens an app monitor, an app a flow monitor, a flow a module monitor and a
 * module a job monitor.
 */
using CIRData;

namespace Monitor
{
    public class NewMoniFromTreeCommand : MonitorCommand
    {
        public override bool CanExecute
        {
            get
            {
                return Global.MainForm.MResourceTree.SelectedItem != null;
            }
        }

        protected override void RunWithReport()
        {
            object item = Global.MainForm.MResourceTree.SelectedItem;
            // Any other selected type, such as a job, falls through every branch and does nothing.
            if (item is CIRData.CIRData)
            {
                Commands.CMDNewAppMoni.Run();
            }
            else if (item is CData_App)
            {
                Commands.CMDNewFlowMoni.Run();
            }
            else if (item is CData_Flow)
            {
                Commands.CMDNewModulMoni.Run();
            }
            else if (item is CData_Modul)
            {
                Commands.CMDNewJobMoni.Run();
            }
        }
    }
}
