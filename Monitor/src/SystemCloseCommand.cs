namespace Monitor
{
    /// <summary>
    /// 退出: closes the main window, whose Closing handler asks for confirmation.
    /// </summary>
    public class SystemCloseCommand : MonitorCommand
    {
        public override void Run()
        {
            Global.MainForm.Close();
        }
    }
}
