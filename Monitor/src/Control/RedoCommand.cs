/*
 * Declares a MonitorCommand whose Run override has an empty body.
 */
namespace Monitor.Control
{
    class RedoCommand : MonitorCommand
    {
        public override void Run()
        {

        }
    }
}
