/*
 * Builds the context menu for the resource tree root. Separators split it into three groups:
 * expand or collapse every node, expand or collapse the selected node, and create a new module.
 * Each entry binds a command and an icon.
 */
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;

using WELVEMEX;
using CIRResources;
namespace Designer
{
    public class ContextMenuModulRoot : CIRContextMenu
    {
        public ContextMenuModulRoot()
        {
            CIRMenuItem menuItem = null;
            menuItem = new CIRMenuItem("展开所有节点", Commands.CMDResourceTreeRootNodeExpand, ECommonICON.NULLICON);
            this.Items.Add(menuItem);

            menuItem = new CIRMenuItem("收缩所有节点", Commands.CMDResourceTreeRootNodeCollpse, ECommonICON.NULLICON);
            this.Items.Add(menuItem);

            this.Items.Add(new CIRMenuSplider());

            menuItem = new CIRMenuItem("展开选中节点", Commands.CMDResourceTreeSelectedNodeExpand, ECommonICON.BMResourceExpand);
            this.Items.Add(menuItem);

            menuItem = new CIRMenuItem("收缩选中节点", Commands.CMDResourceTreeSelectedNodeCollpse, ECommonICON.BMResourceCollapse);
            this.Items.Add(menuItem);

            this.Items.Add(new CIRMenuSplider());

            // This is the only entry built with its own command instance and the
            // MainWindowCommandBinding.Common argument.
            menuItem = new CIRMenuItem("新建模块", new NewModulCommand(), ECommonICON.BMNewModul, MainWindowCommandBinding.Common);
            this.Items.Add(menuItem);
            
            menuItem = null;
        }
    }
}
