/*
 * Command that reloads the resource tree control in the main window's dock, showing a wait text
 * while it runs.
 */
namespace Designer
{
    public class ResourceTreeRefreshCommand : DesignerCommand
    {
        public ResourceTreeRefreshCommand()
            : base()
        {
            WaitText = "正在刷新...";             
        }
        
        protected override void RunWithReport()
        {
            Global.MainForm.MAvalonDockCtl.MDockableContentResourceTree.MUserControlResourceTree.Refresh();
        }
    }
}
