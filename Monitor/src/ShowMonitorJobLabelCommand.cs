/*
 * A monitor command whose Run performs no action when invoked.
 */
using Monitor.Control;
using Monitor.UI;
using WELVEMEX;
using CIRResources;


namespace Monitor
{
    class ShowMonitorJobLabelCommand : MonitorCommand
    {
        public override void Run()
        {
           
        }
    }
}
