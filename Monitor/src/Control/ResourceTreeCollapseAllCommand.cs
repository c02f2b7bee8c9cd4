namespace Monitor.Control
{
    /// <summary>
    /// 折叠左侧树形
    ///</summary>
    public class ResourceTreeCollapseAllCommand : MonitorCommand
    {
        /// <summary>
        /// 命令执行
        ///</summary>
        public override void Run()
        {
            // Acts on the main window's resource tree regardless of which page is active.
            Global.MainForm.MResourceTree.CollapseAll();
        }
    }
}
