/*
 * Command that shows the dockable flow compile information pane.
 */
namespace Designer
{
    public class ShowFlowCompileInfoCommand : DesignerCommand
    {
        public override void Run()
        {
            Global.MainForm.MAvalonDockCtl.MDockableContentFlowCompileInfo.Show();            
        }
    }
}
