/*
 * Builds the File menu: a New submenu for flows and modules, followed by close, save and exit
 * items. Each item is tied to a shared Commands instance and a key binding from
 * MainWindowCommandBinding. A KeyUp handler opens the New submenu when N is released while the
 * File menu has focus.
 */
using System.Windows;
using WELVEMEX;
using CIRResources;
using CIRPub;
using System.Windows.Input;
using System.Windows.Controls;

namespace Designer
{
    public class FileMenu : CIRMenuItem
    {
        public FileMenu()
            : base("文件(F)")
        {
            // The New item has no command of its own; it only groups the two creation items
            // beneath it.
            CIRMenuItem newItem = this.AddCIRMenuItem("新建(N)", null, ECommonICON.BMNewFlow);
            newItem.AddCIRMenuItem("新建流程", Commands.CMDNewItemFlow, ECommonICON.BMNewFlow, MainWindowCommandBinding.CTRL_L);
            newItem.AddCIRMenuItem("新建模块", Commands.CMDNewItemModul, ECommonICON.BMNewModul, MainWindowCommandBinding.CTRL_M);            
            AddSeparator();
            // Both close items use MainWindowCommandBinding.Common rather than a dedicated
            // shortcut.
            this.AddCIRMenuItem("关闭", Commands.CMDCloseOneDocument, ECommonICON.BMClose,MainWindowCommandBinding.Common);
            this.AddCIRMenuItem("关闭所有", Commands.CMDCloseAllDocument, ECommonICON.BMCloseAll,MainWindowCommandBinding.Common);
            AddSeparator();
            AddCIRMenuItem("保存", Commands.CMDSaveDocument, ECommonICON.BMSave,MainWindowCommandBinding.CTRL_S);
            AddCIRMenuItem("保存所有", Commands.CMDSaveAllDocument, ECommonICON.BMSaveAll,MainWindowCommandBinding.CTRL_SHIFT_S);
            AddSeparator();
            AddCIRMenuItem("退出系统", Commands.CMDDesignerQuit, ECommonICON.BMSysQuit,MainWindowCommandBinding.ALT_F4);

            // Same steps as AllMenu.OpenSubMenu: open the submenu and focus its first child, or
            // focus the New item itself if it has no children.
            this.KeyUp+=delegate(object sender,KeyEventArgs e)
            {
                if(e.Key==Key.N)
                {
                    newItem.IsSubmenuOpen = true;
                    if (newItem.Items.Count > 0)
                    {
                        (newItem.Items[0] as CIRMenuItem).Focus();
                    }
                    else
                    {
                        newItem.Focus();
                    }
                }          
            };
        }
    }
}
