/*
 * Builds the context menu shown for flow nodes in the resource tree. It has the same tree items as
 * the general menu: refresh, expand or collapse the selected node or the whole tree. It adds flow
 * commands: start, stop, pause, unpause, reload and reset. It also has graph, module, tag and job
 * monitor entries and items for the dispatch log, flow variables and flow attributes. When the
 * menu opens, the selected-node items are enabled only if the node has children.
 */
using System.Windows;
using System.Windows.Controls;
using CIRComm;
using CIRData;
using CIRPub;
using WELVEMEX;
using WPF.MDI;

namespace Monitor.UI
{
    /// <summary>
    /// 此类为CIR菜单项，定义另一种菜单，用于资源树的右键菜单
    /// </summary>
    public class ResourceTreeCIRContextMenuFlow : CIRContextMenu
    {
        /// <summary>
        /// Kept as fields so that the Opened handler can enable or disable them.
        /// </summary>
        private CIRMenuItem itemSelectedNodeExpand;//展开选中节点
        private CIRMenuItem itemSelectedNodeCollapse;//收缩选中节点

        /// <summary>
        /// 初始化右键菜单容器
        /// </summary>
        private void InitContext()
        {
            // Reused for each item that needs no later access, so only the two selected-node items
            // are kept as fields.
            CIRMenuItem tempMenuItem = null;

            //全局根节点相关操作命令
            tempMenuItem = new CIRMenuItem("刷新", Commands.CMDResourceTreeRefresh, CIRResources.ECommonICON.BMResourceRefresh);
            Items.Add(tempMenuItem);
            Items.Add(new CIRMenuSplider());

            // These two items run shared commands that act on the selected node; the Opened
            // handler decides whether they are enabled.
            itemSelectedNodeExpand = new CIRMenuItem("展开选中节点", Commands.CMDResourceTreeExpandAll, CIRResources.ECommonICON.BMResourceExpand);
            Items.Add(itemSelectedNodeExpand);

            itemSelectedNodeCollapse = new CIRMenuItem("收缩选中节点", Commands.CMDResourceTreeCollapseAll, CIRResources.ECommonICON.BMResourceCollapse);
            Items.Add(itemSelectedNodeCollapse);
            Items.Add(new CIRMenuSplider());

            // These two items have no command; their local click handlers act on the root node.
            tempMenuItem = new CIRMenuItem("展开所有节点");
            tempMenuItem.Click += new RoutedEventHandler(itemExpandRoot_Click);
            Items.Add(tempMenuItem);

            tempMenuItem = new CIRMenuItem("收缩所有节点");
            tempMenuItem.Click += new RoutedEventHandler(itemCollapseRoot_Click);
            Items.Add(tempMenuItem);

            // The separators divide the menu into groups: tree actions, start and stop, pause,
            // reload and reset, graph monitor, other monitors, and information views.
            Items.Add(new CIRMenuSplider());

            #region 流程相关操作命令
            // Flow actions use resource-tree variants of the commands, which take their target
            // from the tree.
            CIRMenuItem itemFlowRun = new CIRMenuItem("启动流程", Commands.CMDFlowStartFromResourceTree, CIRResources.ECommonICON.BMFlowStart);
            Items.Add(itemFlowRun);

            CIRMenuItem itemFlowStop = new CIRMenuItem("停止流程", Commands.CMDFlowStopFromResourceTree, CIRResources.ECommonICON.BMFlowStop);
            Items.Add(itemFlowStop);

            Items.Add(new CIRMenuSplider());

            // Pause and unpause are both listed; which of them can run depends on each command's
            // own rule for being enabled.
            CIRMenuItem itemFlowPause = new CIRMenuItem("暂停流程", Commands.CMDFlowPauseFromResourceTree, CIRResources.ECommonICON.BMFlowPause);
            Items.Add(itemFlowPause);

            CIRMenuItem itemFlowUnPause = new CIRMenuItem("暂停取消", Commands.CMDFlowUnPauseFromResourceTree, CIRResources.ECommonICON.BMFlowUnPause);
            Items.Add(itemFlowUnPause);

            Items.Add(new CIRMenuSplider());

            // Reload and reset are grouped apart from the run controls above.
            CIRMenuItem reload = new CIRMenuItem("重载流程", Commands.CMDFlowReloadFromResourceTree, CIRResources.ECommonICON.BMFlowReload);
            Items.Add(reload);

            CIRMenuItem reset = new CIRMenuItem("重置流程", Commands.CMDFlowResetFromResourceTree, CIRResources.ECommonICON.BMFlowReset);
            Items.Add(reset);

            Items.Add(new CIRMenuSplider());

            // This opens a graph monitor through the same command used by other views, not a
            // resource-tree variant.
            CIRMenuItem itemFlowGraphicMoni = new CIRMenuItem("图形监控", Commands.CMDNewGraphMoni, CIRResources.ECommonICON.BMRelationMonitor);
            Items.Add(itemFlowGraphicMoni);

            Items.Add(new CIRMenuSplider());

            // These two entries have no icon, unlike the job monitor entry below.
            CIRMenuItem itemModuleMoni = new CIRMenuItem("模块监控", Commands.CMDNewModulMoni);
            Items.Add(itemModuleMoni);

            CIRMenuItem itemMoniTitleMoni = new CIRMenuItem("标签监控", Commands.CMDNewMoniTitleMoni);
            Items.Add(itemMoniTitleMoni);

            CIRMenuItem itemJobMoni = new CIRMenuItem("任务监控", Commands.CMDNewJobMoni, CIRResources.ECommonICON.BMJobMonitor);
            Items.Add(itemJobMoni);
            #endregion

            Items.Add(new CIRMenuSplider());

            // Information views for the selected flow: dispatch log, variables and attributes,
            // each with its own resource-tree command.
            CIRMenuItem itemShowDispatchingLog = new CIRMenuItem("调度日志", Commands.CMDShowDispatchingLogFromResourceTree);
            Items.Add(itemShowDispatchingLog);

            CIRMenuItem itemShowFlowVariable = new CIRMenuItem("流程变量", Commands.CMDShowFlowVariableFromResourceTree);
            Items.Add(itemShowFlowVariable);

            CIRMenuItem itemShowFlowAttribute = new CIRMenuItem("流程属性", Commands.CMDShowFlowAttributeFromResourceTree);
            Items.Add(itemShowFlowAttribute);

            // Registered last, after every item exists, so the handler can always reach the two
            // selected-node fields.
            this.Opened += new RoutedEventHandler(ContextMenuTreeView_Opened);
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public ResourceTreeCIRContextMenuFlow()
        {
            // All menu construction is in InitContext, so the constructor only calls it.
            InitContext();
        }

        private void itemExpandRoot_Click(object sender, RoutedEventArgs e)
        {
            // The root is selected first because the expand call works on the selected node, which
            // moves the tree's selection off the flow.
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
            // Disabled first, so both items stay off when no tree node is selected.
            itemSelectedNodeExpand.IsEnabled = false;
            itemSelectedNodeCollapse.IsEnabled = false;

            CIRTreeViewItem item = Global.MainForm.MResourceTree.MTreeView.SelectedCIRItem;
            if (item != null)
            {
                // A node with zero children has nothing to expand or collapse, so both items are
                // disabled for leaves.
                itemSelectedNodeExpand.IsEnabled = (item.Items.Count > 0);
                itemSelectedNodeCollapse.IsEnabled = (item.Items.Count > 0);
            }
        }
    }
}
