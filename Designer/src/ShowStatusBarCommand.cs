//************************************
// 文件名：Designer/Commands/Ctl/MainWindowCommands/ShowStatusBarCommand.cs
// 文件功能描述：
// 
// 显示或隐藏状态栏控件
//
//************************************

using CIRData;

namespace Designer
{
    /// <summary>
    /// 显示或隐藏状态栏控件
    /// </summary>
    public class ShowStatusBarCommand : DesignerCommand
    {
        /// <summary>
        /// 运行命令
        /// </summary>
        public override void Run()
        {
            // The view menu's check mark is the single source of state. Toggling it first, then
            // copying it, keeps the toolbar button and the status bar in step with it.
            Global.MainForm.MAllMenu.MViewMenu.MModulStatusBarMenuItem.IsChecked = !Global.MainForm.MAllMenu.MViewMenu.MModulStatusBarMenuItem.IsChecked;
            // The toolbar's status-bar button mirrors the menu check.
            Global.MainForm.MDesignerToolBarContainer.MCIRMainToolBar2.MBtnStatusBar.IsSelect = 
                Global.MainForm.MAllMenu.MViewMenu.MModulStatusBarMenuItem.IsChecked;
            // Applies the new state to the main window's status bar.
            Global.MainForm.IsShowStatusBar = Global.MainForm.MAllMenu.MViewMenu.MModulStatusBarMenuItem.IsChecked;
        }
    }
}
