/*
 * Expands every node of the main window's resource tree.
 */
namespace Monitor.Control
{
    public class ResourceTreeExpandAllCommand : MonitorCommand
    {
        public override void Run()
        {
            Global.MainForm.MResourceTree.ExpandAll();
        }
    }
}
