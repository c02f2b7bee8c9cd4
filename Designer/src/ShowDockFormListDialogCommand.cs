//************************************
// 文件名：Designer/Commands/Ctl/MainWindowCommands/ShowDockFormListDialogCommand.cs
// 文件功能描述：
// 
// 窗体排序双向链表的对话框
//
//************************************

using System.Windows;
using CIRComm;

namespace Designer
{
    /// <summary>
    /// 窗体排序双向链表的对话框
    /// </summary>
    public class ShowDockFormListDialogCommand : DesignerCommand
    {
        /// <summary>
        /// 运行命令
        /// </summary>
        protected override void RunWithReport()
        {
            // This command overrides RunWithReport instead of Run. A new dialog window is created
            // on each run and shown modally, so the command returns only after it closes.
            DockFormsListDialogWindow d = new DockFormsListDialogWindow();
            d.ShowDialog();
        }

    }
}
