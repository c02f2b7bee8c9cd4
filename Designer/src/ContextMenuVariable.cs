/*
 * Builds the variable tree's context menu: expand all, collapse all, a separator, then the
 * flow-variable editor item, reusing the commands and icons of the flow menu.
 */
using WELVEMEX;
using CIRResources;

namespace Designer
{
    class ContextMenuVariable : CIRContextMenu
    {
        public ContextMenuVariable()
        {
            CIRMenuItem menu = null;
            menu = new CIRMenuItem("展开所有节点", Commands.CMDResourceTreeRootNodeExpand,  ECommonICON.BMResourceExpand);
            this.Items.Add(menu);
            menu = new CIRMenuItem("收缩所有节点", Commands.CMDResourceTreeRootNodeCollpse,  ECommonICON.BMResourceCollapse);
            this.Items.Add(menu);
            this.Items.Add(new CIRMenuSplider());
            this.Items.Add(new CIRMenuItem("流程变量", Commands.CMDShowEditVariable, ECommonICON.BMResourceNodeFlowVariable));
        }
    }
}
