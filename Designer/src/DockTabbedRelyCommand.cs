//************************************
// 文件名：Designer/Commands/DrawFlow/DockTabbedRelyCommand.cs
// 文件功能描述：
// 
// 对DocumentDockSite中tab页面的相对位置做定义
//
//************************************

using System.Windows;
using AvalonDock;

namespace Designer
{
    /// <summary>
    /// 对DocumentDockSite中tab页面的相对位置做定义
    /// </summary>
    public class DockTabbedRelyCommand : DesignerCommand
    {
        /// <summary>
        /// 运行
        /// </summary>
        public override void Run()
        {           
        }

    }
}
