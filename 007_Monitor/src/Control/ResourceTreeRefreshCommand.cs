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
        /// Run is empty, so this command performs no refresh work itself.
        /// </summary>
        public override void Run()
        {
        }
    }
}
