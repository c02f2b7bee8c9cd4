/*
 * Context menu for the resource tree. It has refresh; expand and collapse of the selected node;
 * expand and collapse of the whole tree; four entries that open flow, module, tag and job
 * monitors; and application attributes. Most entries only run a shared command. The whole-tree
 * entries use local handlers that select the root node and then expand or collapse its subtree.
 * Each time the menu opens, the selected-node entries are enabled only when the selected tree item
 * has children.
 */
using CIRResources;
using WELVEMEX;
using System.Windows;

namespace Monitor.UI
{
    /// <summary>
    /// 资源树上面右键菜单
    /// </summary>
    public class ResourceTreeCIRContextMenuApp : CIRContextMenu
    {
        #region 菜单子项
        //选中节点展开
        private CIRMenuItem itemSelectedNodeExpand;
        //选中节点折叠
        private CIRMenuItem itemSelectedNodeCollapse;
        #endregion
        #region 菜单初始化
        /// <summary>
        /// 右键菜单初始化
        /// </summary>
        private void InitContext()
        {
            // One variable is reused for the entries that need no later access; only the
            // selected-node entries are kept in fields.
            CIRMenuItem item = null;
            //刷新
            item = new CIRMenuItem("刷新", Commands.CMDResourceTreeRefresh, ECommonICON.BMResourceRefresh);
            this.Items.Add(item);
            this.Items.Add(new CIRMenuSplider());
            // Runs the same expand and collapse commands as the resource tree toolbar buttons, so
            // both act on the same target.
            itemSelectedNodeExpand = new CIRMenuItem("展开选中节点", Commands.CMDResourceTreeExpandAll, ECommonICON.BMResourceExpand);
            this.Items.Add(itemSelectedNodeExpand);
            itemSelectedNodeCollapse = new CIRMenuItem("收缩选中节点", Commands.CMDResourceTreeCollapseAll, ECommonICON.BMResourceCollapse);
            this.Items.Add(itemSelectedNodeCollapse);
            this.Items.Add(new CIRMenuSplider());
            // No command is bound, so the Click handler below supplies the behaviour.
            item = new CIRMenuItem("展开所有节点", null, ECommonICON.BMResourceExpand);
            item.Click += new RoutedEventHandler(itemExpandRoot_Click);
            this.Items.Add(item);
            item = new CIRMenuItem("收缩所有节点", null, ECommonICON.BMResourceCollapse);
            item.Click += new RoutedEventHandler(itemCollapseRoot_Click);
            this.Items.Add(item);
            this.Items.Add(new CIRMenuSplider());
            //流程监控
            CIRMenuItem itemflowmoni = new CIRMenuItem("流程监控", Commands.CMDNewFlowMoni, ECommonICON.BMFlowMonitor);
            this.Items.Add(itemflowmoni);
            //模块监控
            CIRMenuItem itemmodulmoni = new CIRMenuItem("模块监控", Commands.CMDNewModulMoni, ECommonICON.BMModuleMonitor);
            this.Items.Add(itemmodulmoni);
            //标签监控
            CIRMenuItem itemmeasuremoni = new CIRMenuItem("标签监控", Commands.CMDNewMoniTitleMoni, ECommonICON.BMMoniTitleMonitor);
            this.Items.Add(itemmeasuremoni);
            //任务监控
            CIRMenuItem itemtaskmoni = new CIRMenuItem("任务监控", Commands.CMDNewJobMoni, ECommonICON.BMJobMonitor);
            this.Items.Add(itemtaskmoni);
            this.Items.Add(new CIRMenuSplider());
            //工程属性
            CIRMenuItem itemshowappatt = new CIRMenuItem("工程属性", Commands.CMDShowAppAttributeFromResourceTree, ECommonICON.BMAppAttribute);
            this.Items.Add(itemshowappatt);
            //菜单显示时的事件
            this.Opened += new RoutedEventHandler(ContextMenuTreeView_Opened);
        }
        #endregion
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public ResourceTreeCIRContextMenuApp()
        {
            InitContext();
        } 
        #endregion
        #region 展开节点下的子节点事件
        void itemExpandRoot_Click(object sender, RoutedEventArgs e)
        {
            // The subtree methods work on the selected item, so the root is selected first. As a
            // result the user's earlier selection is replaced by the root.
            Global.MainForm.MResourceTree.MTreeView.RootNode.IsSelected = true;
            Global.MainForm.MResourceTree.MTreeView.ExpandSelectedItemSubtree();
        } 
        #endregion
        #region 折叠节点下的子节点事件
        void itemCollapseRoot_Click(object sender, RoutedEventArgs e)
        {
             // Same pattern as expanding: select the root, then collapse the subtree below the
             // selected item.
             Global.MainForm.MResourceTree.MTreeView.RootNode.IsSelected = true;
            Global.MainForm.MResourceTree.MTreeView.CollapseSelectedItemSubtree();
        }
        #endregion
        #region 菜单激活时的事件
        void ContextMenuTreeView_Opened(object sender, RoutedEventArgs e)
        {
            // Both entries are disabled first, so they stay disabled when no tree item is
            // selected.
            this.itemSelectedNodeExpand.IsEnabled = false;
            this.itemSelectedNodeCollapse.IsEnabled = false;
            var item = Global.MainForm.MResourceTree.MTreeView.SelectedCIRItem;
            if (item != null)
            {
                // A node with three children enables both entries, while a leaf with none leaves
                // both disabled.
                this.itemSelectedNodeExpand.IsEnabled = item.Items.Count>0;
                this.itemSelectedNodeCollapse.IsEnabled = item.Items.Count > 0;
            }
        }
        #endregion
    }
}
