/*
 * A MonitorCommand subclass whose Run override has an empty body.
 */
namespace Monitor.Control
{
    class CopyCommand : MonitorCommand
    {
        public override void Run()
        {
        }
    }
}
