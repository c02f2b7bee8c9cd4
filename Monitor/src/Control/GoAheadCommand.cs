/*
 * A monitor command whose Run override takes no action when invoked.
 */
namespace Monitor.Control
{
    class GoAheadCommand : MonitorCommand
    {
        public override void Run()
        {

        }
    }
}
