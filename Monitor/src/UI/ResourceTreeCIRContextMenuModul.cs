/*
 * Context menu for module nodes in the resource tree. It offers refresh; expand or collapse of the
 * selected node; expand or collapse of the whole tree; graph monitoring; module code; job
 * monitoring; and module attributes. Most items are bound to Commands entries. The two whole-tree
 * items use local Click handlers that first select the root. Each time the menu opens, the
 * selected-node items are enabled only when the selected node has children.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using CIRData;
using WELVEMEX;
using CIRResources;


namespace Monitor.UI
{
    public class ResourceTreeCIRContextMenuModul : CIRContextMenu
    {
       
        #region "属性"
        /// <summary>
        /// These two items are kept as fields so the Opened handler can switch them on and off.
        /// </summary>
        private CIRMenuItem itemSelectedNodeExpand;
        private CIRMenuItem itemSelectedNodeCollapse;
        #endregion
        
        #region "初始化菜单项"

        private void InitContext()
        {
            //刷新
            CIRMenuItem item = null;
            item = new CIRMenuItem("刷新", Commands.CMDResourceTreeRefresh, ECommonICON.BMResourceRefresh);
            Items.Add(item);

            //分割线
            Items.Add(new CIRMenuSplider());

            //展开选择节点
            itemSelectedNodeExpand = new CIRMenuItem("展开选中节点", Commands.CMDResourceTreeExpandAll, ECommonICON.BMResourceExpand);
            Items.Add(itemSelectedNodeExpand);

            //收缩选中节点
            itemSelectedNodeCollapse = new CIRMenuItem("收缩选中节点", Commands.CMDResourceTreeCollapseAll, ECommonICON.BMResourceCollapse);
            Items.Add(itemSelectedNodeCollapse);

            //分割线
            Items.Add(new CIRMenuSplider());

            //展开所有节点
            item = new CIRMenuItem("展开所有节点", null, ECommonICON.BMResourceExpand);
            item.Click += new RoutedEventHandler(itemExpandRoot_Click);
            Items.Add(item);

            //收缩所有节点
            item = new CIRMenuItem("收缩所有节点", null, ECommonICON.BMResourceCollapse);
            item.Click += new RoutedEventHandler(itemCollapseRoot_Click);
            Items.Add(item);

            //分割线
            Items.Add(new CIRMenuSplider());

            //图形监控
            CIRMenuItem itemGraphMoni = new CIRMenuItem("图形监控", Commands.CMDNewGraphMoni, ECommonICON.BMRelationMonitor);
            Items.Add(itemGraphMoni);

            //模块代码
            CIRMenuItem itemShowModulCode = new CIRMenuItem("模块代码", Commands.CMDShowModulCodeFromResourceTree, ECommonICON.BMModulCode);
            Items.Add(itemShowModulCode);


            //分割线
            Items.Add(new CIRMenuSplider());

            //任务监控
            CIRMenuItem itemJobMoni = new CIRMenuItem("任务监控", Commands.CMDNewJobMoni, ECommonICON.BMJobMonitor);
            Items.Add(itemJobMoni);

            //分割线
            Items.Add(new CIRMenuSplider());

            //模块属性
            CIRMenuItem itemModulAttribute = new CIRMenuItem("模块属性", Commands.CMDShowModulAttributeFromResourceTree, ECommonICON.BMModulAttribute);
            Items.Add(itemModulAttribute);

            // The handler runs on every opening, so the enabled state always reflects the current
            // selection.
            this.Opened += new RoutedEventHandler(ContextMenuTreeView_Opened);
        }
        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        public ResourceTreeCIRContextMenuModul()
        {
            InitContext();
        }


        private void itemExpandRoot_Click(object sender, RoutedEventArgs e)
        {
            // Selecting the root first turns a subtree expand into a whole-tree expand. As a side
            // effect, the tree's selection moves to the root.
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
            // Both items start disabled, so they stay off when nothing is selected.
            this.itemSelectedNodeExpand.IsEnabled = false;
            this.itemSelectedNodeCollapse.IsEnabled = false;



            CIRTreeViewItem mItem = Global.MainForm.MResourceTree.MTreeView.SelectedCIRItem;

            if (mItem != null)
            {
                // A node with children enables both items. For example, a leaf leaves both off,
                // and a node with 3 children turns both on.
                this.itemSelectedNodeExpand.IsEnabled = mItem.Items.Count > 0;
                this.itemSelectedNodeCollapse.IsEnabled = mItem.Items.Count > 0;
            }
        }       

    }
}
