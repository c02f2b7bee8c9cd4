/*
 * A MonitorCommand subclass that overrides Run with an empty body, so running it does nothing.
 */
namespace Monitor.Control
{
    class CutCommand : MonitorCommand
    {

        public override void Run()
        {
        }
    }
}
