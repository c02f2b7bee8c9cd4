/*
 * Calls ShowResourceTree on the main window's dock control when the command runs.
 */
using AvalonDock;

namespace Designer
{
    public class ShowResourceTreeCommand : WELVEMEX.AbstractCommand
    {
        public override void Run()
        {
            Global.MainForm.MAvalonDockCtl.ShowResourceTree();
        }
    }
}
