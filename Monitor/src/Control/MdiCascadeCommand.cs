/*
 * Cascades the main window's MDI children; it is enabled only while the container has at least one
 * child.
 */
namespace Monitor.Control
{
    public class MdiCascadeCommand : MonitorCommand
    {
        public override void Run()
        {
            Global.MainForm.MMdiManager.Cascade();
        }

        public override bool CanExecute
        {
            get { return Global.MainForm.MMdiManager.MMdiContainer.Children.Count > 0; }
        }
    }
}
