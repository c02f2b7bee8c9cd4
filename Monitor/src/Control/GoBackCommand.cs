/*
 * A command whose Run does nothing.
 */
namespace Monitor.Control
{
    internal class GoBackCommand : MonitorCommand
    {
        public override void Run()
        {
        }
    }
}
