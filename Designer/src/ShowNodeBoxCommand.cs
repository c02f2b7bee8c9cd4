/*
 * A designer command whose Run asks the main dock control to show the node box.
 */
using System.Windows.Forms;

namespace Designer
{
    /// <summary>
    /// 显示主机节点窗口
    /// </summary>
    public class ShowNodeBoxCommand : DesignerCommand
    {
        public override void Run()
        {
            Global.MainForm.MAvalonDockCtl.ShowNodeBox();
        }
    }
}
