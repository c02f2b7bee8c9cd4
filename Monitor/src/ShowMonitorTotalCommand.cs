/*
 * Command with an empty Run, so executing it changes nothing.
 */
using WELVEMEX;

namespace Monitor
{
    public class ShowMonitorTotalCommand :MonitorCommand 
    {
        public override void Run()
        {
            
        }
    }
}
