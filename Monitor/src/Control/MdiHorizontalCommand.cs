/*
 * Tiles the MDI child windows horizontally, and is enabled only while the MDI container holds at
 * least one child.
 */
namespace Monitor.Control
{
    /// <summary>
    /// 子窗口平铺命令
    /// </summary>
    public class MdiHorizontalCommand : MonitorCommand
    {
        public override void Run()
        {
            Global.MainForm.MMdiManager.Horizontal();
        }

        public override bool CanExecute
        {
            get
            {
                return Global.MainForm.MMdiManager.MMdiContainer.Children.Count > 0;
            }
        }
    }
}
