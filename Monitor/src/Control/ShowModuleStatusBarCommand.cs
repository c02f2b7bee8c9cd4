namespace Monitor.Control
{
    /// <summary>
    /// Shows or hides the status bar, keeping the View menu item and the toolbar button in step,
    /// as ShowModuleToolBarCommand does for the toolbar.
    /// </summary>
    public class ShowModuleStatusBarCommand : MonitorCommand
    {
        public override void Run()
        {
            Global.MainForm.MMonitorMenu.MViewMenu.MModulStatusBarMenuItem.IsChecked = !Global.MainForm.MMonitorMenu.MViewMenu.MModulStatusBarMenuItem.IsChecked;
            Global.MainForm.MMonitorToolBar.MCIRMainToolBar.MBtnStatusBar.IsSelect = Global.MainForm.MMonitorMenu.MViewMenu.MModulStatusBarMenuItem.IsChecked;
            Global.MainForm.IsShowStatusBar = Global.MainForm.MMonitorMenu.MViewMenu.MModulStatusBarMenuItem.IsChecked;
        }
    }
}
