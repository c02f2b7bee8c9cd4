/*
 * Menu command that closes every MDI child through the main form's MDI manager; it is enabled only
 * while the MDI container holds at least one child.
 */
using Monitor.Control;
using WPF.MDI;

namespace Monitor.Control
{
    /// <summary>
    /// 关闭所有Mdi窗口
    /// </summary>
    public class MdiCloseAllCommand : MonitorCommand
    {
        public override void Run()
        {
            Global.MainForm.MMdiManager.AllClose();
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
