/*
 * Flips the View menu's toolbar check item, then copies its new state to the toolbar button and to
 * MainForm.IsShowToolBar so all three agree.
 */
namespace Designer
{
    public class ShowMainToolBarCommand : WELVEMEX.AbstractCommand
    {
        public override void Run()
        {
            // The menu item is flipped first because it is the value the other two settings read.
            Global.MainForm.MAllMenu.MViewMenu.MModulToolBarMenuItem.IsChecked = !Global.MainForm.MAllMenu.MViewMenu.MModulToolBarMenuItem.IsChecked;
            Global.MainForm.MDesignerToolBarContainer.MCIRMainToolBar2.MBtnToolBar.IsSelect = Global.MainForm.MAllMenu.MViewMenu.MModulToolBarMenuItem.IsChecked;
            Global.MainForm.IsShowToolBar = Global.MainForm.MAllMenu.MViewMenu.MModulToolBarMenuItem.IsChecked;
        }
    }
}
