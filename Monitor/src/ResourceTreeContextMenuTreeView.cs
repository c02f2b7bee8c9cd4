/*
 * Builds the resource tree's context menu: refresh, expand or collapse the selected node, and
 * expand or collapse the whole tree. The command items are bound to shared commands, and the
 * whole-tree items use local click handlers. Each time the menu opens, the selected-node items are
 * enabled only if the selected node has children.
 */
using System.Windows;
using System.Windows.Controls;
using CIRComm;
using CIRData;
using CIRPub;
using WELVEMEX;
using WPF.MDI;

namespace Monitor
{
    /// <summary>
    /// 此类为CIR菜单项，定义另一种菜单，用于资源树的右键菜单
    /// </summary>
    class ResourceTreeContextMenuTreeView : CIRContextMenu
    {
        /// <summary>
        /// This and the next item are kept as fields so that the Opened handler can enable or
        /// disable them.
        /// </summary>
        private CIRMenuItem itemSelectedNodeExpand;//展开选中节点
        private CIRMenuItem itemSelectedNodeCollapse;//收缩选中节点

        /// <summary>
        /// 构造函数
        /// </summary>
        public ResourceTreeContextMenuTreeView()
        {
            CIRMenuItem tempMenuItem = null;

            //全局根节点相关操作命令
            tempMenuItem = new CIRMenuItem("刷新", Commands.CMDResourceTreeRefresh,CIRResources.ECommonICON.BMResourceRefresh);
            Items.Add(tempMenuItem);
            Items.Add(new CIRMenuSplider());

            itemSelectedNodeExpand = new CIRMenuItem("展开选中节点", Commands.CMDResourceTreeExpandAll, CIRResources.ECommonICON.BMResourceExpand);
            Items.Add(itemSelectedNodeExpand);

            itemSelectedNodeCollapse = new CIRMenuItem("收缩选中节点", Commands.CMDResourceTreeCollapseAll, CIRResources.ECommonICON.BMResourceCollapse);
            Items.Add(itemSelectedNodeCollapse);
            Items.Add(new CIRMenuSplider());

            // These two items have no command; their click handlers act on the root node.
            tempMenuItem = new CIRMenuItem("展开所有节点");
            tempMenuItem.Click += new RoutedEventHandler(itemExpandRoot_Click);
            Items.Add(tempMenuItem);

            tempMenuItem = new CIRMenuItem("收缩所有节点");
            tempMenuItem.Click += new RoutedEventHandler(itemCollapseRoot_Click);
            Items.Add(tempMenuItem);

            tempMenuItem = null;

            this.Opened += new RoutedEventHandler(ContextMenuTreeView_Opened);
        }

        private void itemExpandRoot_Click(object sender, RoutedEventArgs e)
        {
            // The root is selected first because the expand call works on whatever node is
            // selected; the root stays selected afterwards.
            Global.MainForm.MResourceTree.MTreeView.RootNode.IsSelected = true;
            Global.MainForm.MResourceTree.MTreeView.ExpandSelectedItemSubtree();
        }

        private void itemCollapseRoot_Click(object sender, RoutedEventArgs e)
        {
            Global.MainForm.MResourceTree.MTreeView.RootNode.IsSelected = true;
            Global.MainForm.MResourceTree.MTreeView.CollapseSelectedItemSubtree();
        }

        private void ContextMenuTreeView_Opened(object sender, RoutedEventArgs e)
        {
            // Both items are disabled first, so they stay off when no tree node is selected.
            itemSelectedNodeExpand.IsEnabled = false;
            itemSelectedNodeCollapse.IsEnabled = false;

            CIRTreeViewItem item = Global.MainForm.MResourceTree.MTreeView.SelectedCIRItem;
            if (item != null)
            {
                // A leaf node has no subtree to expand or collapse, so zero children disables both
                // items.
                itemSelectedNodeExpand.IsEnabled = (item.Items.Count > 0);
                itemSelectedNodeCollapse.IsEnabled = (item.Items.Count > 0);
            }
        }
    }
}
