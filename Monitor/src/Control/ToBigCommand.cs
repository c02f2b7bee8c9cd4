/*
 * Declares ToBigCommand, a monitor command whose Run override does nothing.
 */
using Monitor.UI;

namespace Monitor.Control
{
    class ToBigCommand : MonitorCommand
    {
        public override void Run()
        {

        }
    }
}
