/*
 * Command whose Run does nothing, so executing it has no effect.
 */
using Monitor.UI;

namespace Monitor
{
    class ShowMonitorStatusCommand : MonitorCommand 
    {
        public override void Run()
        {
            
        }
    }
}
