namespace Monitor.Control
{
    /// <summary>
    /// Shows the window list pane of the navigation form.
    /// </summary>
    public class ShowModuleWindowsListCommand : MonitorCommand
    {
        public override void Run()
        {
            Global.MainForm.MNavigationForm.IsShowWindowsList = true;
        }
    }
}
