/*
 * Expands every node of the main window's resource tree by calling ExpandAll on its tree control.
 */
using AvalonDock;
using System.Windows;

namespace Designer
{
    public class ResourceTreeSelectedNodeExpandCommand : DesignerCommand
    {
        public override void Run()
        {
            Global.MainForm.MAvalonDockCtl.MDockableContentResourceTree.MUserControlResourceTree.ExpandAll();
        }

    }
}
