/*
 * Selects the resource tree's root item, then collapses the whole tree.
 */
namespace Designer
{
    public class ResourceTreeRootNodeCollpseCommand : DesignerCommand
    {
        public override void Run()
        {
            Global.MainForm.MAvalonDockCtl.MDockableContentResourceTree.MUserControlResourceTree.RootTreeViewItem.IsSelected = true;
            Global.MainForm.MAvalonDockCtl.MDockableContentResourceTree.MUserControlResourceTree.CollapseAll();
        }
    }
}
