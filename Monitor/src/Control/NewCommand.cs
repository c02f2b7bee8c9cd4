/*
 * Overrides Run with an empty body, so running it does nothing.
 */
namespace Monitor.Control
{
    class NewCommand : MonitorCommand
    {
        public override void Run()
        {
        }
    }
}
