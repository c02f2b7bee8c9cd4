/*
 * Builds the main window's Windows menu and rebuilds its submenu from scratch each time it opens.
 * On opening, the items are cleared and refilled in a fixed order: the code split toggle, three
 * disabled dock items, the close commands, one checkable entry per open document, and the window
 * list item. Each document entry keeps its DocumentContent in Tag so that a click can activate it.
 */
using System.Windows;
using System.Windows.Controls;
using WELVEMEX;
using CIRResources;
using CIRData;
using AvalonDock;
namespace Designer
{
    public class WindowsMenu : CIRMenuItem
    {
         public WindowsMenu()
            : base("窗口(W)")
        {

            // This placeholder child makes the item a submenu header, so SubmenuOpened is raised.
            // The opening handler clears it before adding the real items.
            AddCIRMenuItem("BUG", null, ECommonICON.MsgError);

            this.SubmenuOpened += new RoutedEventHandler(WindowsMenu_SubmenuOpened);
        }

        /// <summary>
        /// 代码拆分窗口项
        /// </summary>
        private void LoadCodeSpiltItem()
        {
            // Only a module designer document that is not in view mode can be split. Any other
            // active content, or none, gives a disabled item with no command.
            DocumentContentModulDesigner content =Global.MainForm.dockManager.ActiveContent as DocumentContentModulDesigner;

            if (content != null && !content.ModulDesigner.IsShowView)
            {
                // Both branches bind the same command. Only the label and icon follow the current
                // split state.
                if (!content.ModulDesigner.MSplitButton.MIsSplit)
                {
                    CIRMenuItem menuItem = AddCIRMenuItem("拆分代码窗口", Commands.CMDSplitCodoForm, ECommonICON.CodeSplite);
                    menuItem.IsEnabled = true;
                }
                else
                {
                    CIRMenuItem menuItem = AddCIRMenuItem("合并代码窗口", Commands.CMDSplitCodoForm, ECommonICON.CodeUnSpite);
                    menuItem.IsEnabled = true;
                }
            }
            else
            {
                CIRMenuItem menuItem = AddCIRMenuItem("拆分代码窗口", null, ECommonICON.CodeSplite);
                menuItem.IsEnabled = false;
            }

            AddSeparator();
        }

        /// <summary>
        /// 加载DockManage项
        /// </summary>
        private void LoadDockManage()
        {
            CIRMenuItem menuItem = AddCIRMenuItem("浮动", Commands.CMDDockFloat, ECommonICON.BMDockFloat);
            CIRMenuItem menuItem3 = AddCIRMenuItem("停靠", Commands.CMDDockRely, ECommonICON.BMDockRely);
            CIRMenuItem menuItem4 = AddCIRMenuItem("以选项卡式停靠", Commands.CMDDockTabbedRely, ECommonICON.BMDockTabbedRely);
            AddSeparator();

            // The dock items are shown disabled whatever is active.
            menuItem.IsEnabled = false;
            menuItem3.IsEnabled = false;
            menuItem4.IsEnabled = false;
        }

        private void LoadDocumentItem()
        {
            CIRMenuItem menuItem = null;
            System.Windows.Controls.ItemCollection contents=Global.MainForm.DocumentHost.Items;

            foreach (var item in contents)
           {
               // Host items that are not DocumentContent get no entry.
               DocumentContent docContent = item as DocumentContent;
                if(docContent!=null)
                {
                    menuItem = AddCIRMenuItem(docContent.Title,null, ECommonICON.NULLICON);
                    // Tag carries the document, so menuitem_Click can activate it without a
                    // lookup.
                    menuItem.Tag = docContent;
                    menuItem.Click += new RoutedEventHandler(menuitem_Click);
                    // Only the entry for the active document is checked.
                    if (item == Global.MainForm.dockManager.ActiveDocument)
                    {
                        menuItem.IsChecked = true;
                    }
                    else
                    {
                        menuItem.IsChecked = false;
                    }
                }
               
            }

        }

        private void menuitem_Click(object sender, RoutedEventArgs e)
        {
            CIRMenuItem docItem=sender as CIRMenuItem;
            // Senders that are not menu items, and entries with no document in Tag, are ignored.
            if (docItem != null)
            {
                DocumentContent docContent=docItem.Tag as DocumentContent;
                if (docContent != null)
                {
                    docContent.Activate();
                }
            }
             
            
        }

        private void LoadSubMenuItem()
        {
            // 代码拆分窗口项加载
            LoadCodeSpiltItem();

            // 加载DockManage项
            LoadDockManage();
            //关闭
            AddCIRMenuItem("关闭", Commands.CMDCloseOneDocument, ECommonICON.BMClose, MainWindowCommandBinding.Common);
            AddCIRMenuItem("关闭所有", Commands.CMDCloseAllDocument, ECommonICON.BMCloseAll, MainWindowCommandBinding.Common);
            AddSeparator();
            LoadDocumentItem();
            CIRMenuItem menuItem = AddCIRMenuItem("窗口(W)...", Commands.CMDShowDockFormListDialog, ECommonICON.BMWindowsList);
        }

        private void WindowsMenu_SubmenuOpened(object sender, RoutedEventArgs e)
        {
            // Clearing first stops repeated openings from stacking duplicate entries and removes
            // the constructor's placeholder.
            Items.Clear();
            LoadSubMenuItem();
        }

        public void OpenSubMenu(CIRMenuItem menuItem)
        {
            if (menuItem != null)
            {
                menuItem.IsSubmenuOpen = true;
                // Focus goes to the first child when the submenu has items, otherwise to the item
                // itself.
                if (menuItem.Items.Count > 0)
                {
                    (menuItem.Items[0] as CIRMenuItem).Focus();
                }
                else
                {
                    menuItem.Focus();
                }
            }
        }
    }
}
