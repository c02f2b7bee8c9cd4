/*
 * Context menu for the resource tree with a refresh entry, expand and collapse for the selected
 * node, expand and collapse for the whole tree, and a properties entry, grouped by separators.
 * Each entry is bound to a command, so the menu itself runs none of these actions. Its only logic
 * decides, each time the menu opens, whether the two selected-node entries can be used.
 */
using System.Windows.Controls;
using CIRResources;
using WELVEMEX;
using CIRData;
using System.Windows;

namespace Designer
{
    class ContextMenuTreeView:CIRContextMenu
    {
        /// <summary>
        /// Kept as fields, unlike the other entries, because the Opened handler toggles their
        /// IsEnabled.
        /// </summary>
        private CIRMenuItem itemSelectedNodeExpand;
        private CIRMenuItem itemSelectedNodeCollapse;

        public ContextMenuTreeView()
        {
            CIRMenuItem miDataItem = null;
            miDataItem = new CIRMenuItem("刷新", Commands.CMDResourceTreeRefresh, ECommonICON.BMResourceRefresh);
            base.Items.Add(miDataItem);
           
            base.Items.Add(new CIRMenuSplider());

            itemSelectedNodeExpand = new CIRMenuItem("展开选中节点", Commands.CMDResourceTreeSelectedNodeExpand, ECommonICON.BMResourceExpand);
            base.Items.Add(itemSelectedNodeExpand);

            itemSelectedNodeCollapse = new CIRMenuItem("收缩选中节点", Commands.CMDResourceTreeSelectedNodeCollpse, ECommonICON.BMResourceCollapse);
            base.Items.Add(itemSelectedNodeCollapse);

            base.Items.Add(new CIRMenuSplider());

            miDataItem = new CIRMenuItem("展开所有节点", Commands.CMDResourceTreeRootNodeExpand, ECommonICON.BMResourceExpand);
            base.Items.Add(miDataItem); 
            
            miDataItem = new CIRMenuItem("收缩所有节点", Commands.CMDResourceTreeRootNodeCollpse, ECommonICON.BMResourceCollapse);
            base.Items.Add(miDataItem);

            base.Items.Add(new CIRMenuSplider());

            base.Items.Add(new CIRMenuItem("当前选项属性", Commands.CMDShowPropertyForm, ECommonICON.BMResourceProperty));

            miDataItem = null;
            this.Opened += new RoutedEventHandler(ContextMenuTreeView_Opened);
        }

        /// <summary>
        /// Disables both selected-node entries first, then re-enables them only when a node is
        /// selected and has children. With no selection, or with a leaf selected (Items.Count 0),
        /// both stay disabled; a node with 3 children enables both.
        /// </summary>
        void ContextMenuTreeView_Opened(object sender, RoutedEventArgs e)
        {
            itemSelectedNodeCollapse.IsEnabled = false;
            itemSelectedNodeExpand.IsEnabled = false;

            UserControlResourceTree userControlResourceTree = Global.MainForm.MAvalonDockCtl.MDockableContentResourceTree.MUserControlResourceTree;
            CIRTreeViewItem selectedItem = userControlResourceTree.MTreeView.SelectedCIRItem;
            if (selectedItem != null)
            {
                itemSelectedNodeExpand.IsEnabled = selectedItem.Items.Count > 0;
                itemSelectedNodeCollapse.IsEnabled = selectedItem.Items.Count > 0;
            }
        }



    }
}
