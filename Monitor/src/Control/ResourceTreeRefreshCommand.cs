using System.Windows;
using WELVEMEX;
using CIRComm;
using CIRPub;
using WPF.MDI;

namespace Monitor.Control
{
    public class ResourceTreeRefreshCommand : MonitorCommand
    {
        /// <summary>
        /// Rebuilds the resource tree from the project data.
        /// </summary>
        public override void Run()
        {
            Global.MainForm.MResourceTree.Refresh();
        }
    }
}
