/*
 * A MonitorCommand subclass whose Run override has an empty body.
 */
namespace Monitor.Control
{
    class RepealCommand : MonitorCommand
    {
        public override void Run()
        {
        }
    }
}
