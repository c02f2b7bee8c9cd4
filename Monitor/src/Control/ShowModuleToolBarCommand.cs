/*
 * Toggles module toolbar visibility. It flips the View menu item's check mark, then copies the new
 * value to the toolbar button and to MainForm.IsShowToolBar.
 */
using System.Windows;
using System.Windows.Controls;

namespace Monitor.Control
{
    public class ShowModuleToolBarCommand : MonitorCommand
    {
        public override void Run()
        {
            Global.MainForm.MMonitorMenu.MViewMenu.MModulToolBarMenuItem.IsChecked = !Global.MainForm.MMonitorMenu.MViewMenu.MModulToolBarMenuItem.IsChecked;
            // The menu item is flipped first and used as the source, so the button and the flag
            // always match it afterwards.
            Global.MainForm.MMonitorToolBar.MCIRMainToolBar.MBtnToolBar.IsSelect = Global.MainForm.MMonitorMenu.MViewMenu.MModulToolBarMenuItem.IsChecked;
            Global.MainForm.IsShowToolBar = Global.MainForm.MMonitorMenu.MViewMenu.MModulToolBarMenuItem.IsChecked;  
        }
    }
}
