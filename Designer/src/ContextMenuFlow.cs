/*
 * Builds the right-click menu for a flow node in the resource tree. The groups are expand and
 * collapse for the selected node, expand and collapse for all nodes, check-in and check-out,
 * delete flow with new module and flow variables, and flow properties, with separators between
 * groups. Each item pairs a caption with a command, and most also take an icon.
 */
using WELVEMEX;
using CIRResources;

namespace Designer
{
    class ContextMenuFlow : CIRContextMenu
    {
        public ContextMenuFlow()
        {
            // The single local is reused as a holder for each expand or collapse item before it is
            // added; the later items are built inline.
            CIRMenuItem menu = null;
            menu = new CIRMenuItem("展开选中节点", Commands.CMDResourceTreeSelectedNodeExpand, ECommonICON.BMResourceExpand);
            this.Items.Add(menu);
            menu = new CIRMenuItem("收缩选中节点", Commands.CMDResourceTreeSelectedNodeCollpse, ECommonICON.BMResourceCollapse);
            this.Items.Add(menu);
            this.Items.Add(new CIRMenuSplider());
            menu = new CIRMenuItem("展开所有节点", Commands.CMDResourceTreeRootNodeExpand, ECommonICON.BMResourceExpand);
            this.Items.Add(menu);
            menu = new CIRMenuItem("收缩所有节点",  Commands.CMDResourceTreeRootNodeCollpse, ECommonICON.BMResourceCollapse);
            this.Items.Add(menu);
            this.Items.Add(new CIRMenuSplider());
            // These items also pass MainWindowCommandBinding.Common, which the expand, collapse,
            // variable and property items do not.
            this.Items.Add(new CIRMenuItem("签入", Commands.CMDFlowCheckIn, ECommonICON.BMFlowCheckIn, MainWindowCommandBinding.Common));
            // Check-out is the only item in this menu that is built without an icon.
            this.Items.Add(new CIRMenuItem("签出", Commands.CMDFlowCheckOut, MainWindowCommandBinding.Common));
            this.Items.Add(new CIRMenuSplider());
            this.Items.Add(new CIRMenuItem("删除流程", Commands.CMDDeleteFlow, ECommonICON.BMDeleteFlow, MainWindowCommandBinding.Common));
            this.Items.Add(new CIRMenuItem("新建模块", Commands.CMDNewModul, ECommonICON.BMNewModul, MainWindowCommandBinding.Common));
            this.Items.Add(new CIRMenuItem("流程变量", Commands.CMDShowEditVariable, ECommonICON.BMResourceNodeFlowVariable));
            this.Items.Add(new CIRMenuSplider());
            this.Items.Add(new CIRMenuItem("流程属性", Commands.CMDShowPropertyForm, ECommonICON.BMResourceProperty));
        }
    }
}
