namespace Monitor
{
    /// <summary>
    /// 关于: opens the About dialog over the main window.
    /// </summary>
    public class ShowSysAboutCommand : MonitorCommand
    {
        public override void Run()
        {
            new About() { Owner = Global.MainForm }.ShowDialog();
        }
    }
}
