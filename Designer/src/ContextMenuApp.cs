/*
 * Context menu for the resource tree. It offers expand or collapse of the selected node, expand or
 * collapse of all nodes, adding a flow, and opening project properties, with separators between
 * the groups.
 */
using WELVEMEX;
using System.Windows;
using CIRResources;

namespace Designer
{
    class ContextMenuApp : CIRContextMenu
    {
        public ContextMenuApp()
        { 
            // One variable is reused for every item; each Add keeps its own reference, so
            // reassigning the variable does not affect items already added.
            CIRMenuItem menuItem = null;

            menuItem = new CIRMenuItem("展开选中节点", Commands.CMDResourceTreeSelectedNodeExpand, ECommonICON.BMResourceExpand);
            Items.Add(menuItem);

            menuItem = new CIRMenuItem("收缩选中节点", Commands.CMDResourceTreeSelectedNodeCollpse, ECommonICON.BMResourceCollapse);
            Items.Add(menuItem);

            // Separators split the menu into four groups: selected node, all nodes, new flow, and
            // properties.
            Items.Add(new CIRMenuSplider());

            menuItem = new CIRMenuItem("展开所有节点", Commands.CMDResourceTreeRootNodeExpand, ECommonICON.BMResourceExpand);
            Items.Add(menuItem);

            menuItem = new CIRMenuItem("收缩所有节点", Commands.CMDResourceTreeRootNodeCollpse, ECommonICON.BMResourceCollapse);
            Items.Add(menuItem);

            Items.Add(new CIRMenuSplider());

            menuItem = new CIRMenuItem("新增流程", Commands.CMDNewFlow, ECommonICON.BMNewFlow);
            Items.Add(menuItem);            

            Items.Add(new CIRMenuSplider());

            menuItem = new CIRMenuItem("工程属性", Commands.CMDShowPropertyForm, ECommonICON.BMResourceProperty);
            Items.Add(menuItem);
        }
    }
}
