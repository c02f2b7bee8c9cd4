/*
 * Overrides Run with an empty body, so running it does nothing.
 */
namespace Monitor.Control
{
    class QueryCommand : MonitorCommand
    {
        public override void Run()
        {
        }
    }
}
