/*
 * Builds the right-click menu for the job-node tree of a graph monitoring page and keeps its items
 * in step with the current selection. The expand and collapse items call the tree of whichever
 * graph page sits in the top MDI child. The module navigation, code and attribute items are bound
 * to shared commands. Each time the menu opens, the toggled items are first disabled and then
 * enabled again from the selected job and the page's module.
 */
using System.Windows;
using CIRData;
using CIRResources;
using WELVEMEX;
using CIRPub;
using Monitor.Control;
using WPF.MDI;

namespace Monitor.UI
{
    /// <summary>
    /// 应用程序编辑器 树形图右键菜单
    /// </summary>
    class ContextMenuDesignerTree : CIRContextMenu
    {
        /// <summary>
        /// These navigation items and the two selected-node items below are the ones Opened
        /// recomputes on every opening.
        /// </summary>
        private CIRMenuItem itemMainModul;
        private CIRMenuItem itemLastModul;
        private CIRMenuItem itemNextModul;

        private CIRMenuItem itemSelectedNodeExpand;
        private CIRMenuItem itemSelectedNodeCollapse;
        /// <summary>
        /// Scratch reference reused while building items that are never toggled later; it is
        /// cleared once the constructor is done.
        /// </summary>
        private CIRMenuItem item;

        /// <summary>
        /// Looked up on each access rather than stored, so it follows whichever MDI child is on
        /// top. It is null when there is no top child, the child has no current page, or that page
        /// is not a graph monitoring page.
        /// </summary>
        private UserControlGraphMoni mCurrGraphMoni
        {
            get
            {
                var child = Global.MainForm.MMdiManager.MMdiContainer.GetTopChild() as CIRMdiChild;

                if (child == null)
                {
                    return null;
                }

                var page = child.GetCurrPage();

                if (page == null)
                {
                    return null;
                }

                return page as UserControlGraphMoni;

            }
        }


        #region 构造函数
        public ContextMenuDesignerTree()
        {
            #region 作业流树形图
            // Items created with a null command take a Click handler instead; items with a command
            // rely on that command for their action.
            itemSelectedNodeExpand = new CIRMenuItem("展开选中节点", null, ECommonICON.BMResourceExpand);
            itemSelectedNodeExpand.Click += itemExpand_Click;
            Items.Add(itemSelectedNodeExpand);

            itemSelectedNodeCollapse = new CIRMenuItem("收缩选中节点", null, ECommonICON.BMResourceCollapse);
            itemSelectedNodeCollapse.Click += itemCollpse_Click;
            Items.Add(itemSelectedNodeCollapse);

            Items.Add(new CIRMenuSplider());

            item = new CIRMenuItem("展开所有节点", null, ECommonICON.BMResourceExpand);
            item.Click += itemExpandAll_Click;
            Items.Add(item);

            item = new CIRMenuItem("收缩所有节点", null, ECommonICON.BMResourceCollapse);
            item.Click += itemCollpseAll_Click;
            Items.Add(item);

            Items.Add(new CIRMenuSplider());

            itemMainModul = new CIRMenuItem("主模块", Commands.CMDGraphMoniMainModul,
                ECommonICON.BMMainModule);
            Items.Add(itemMainModul);

            itemLastModul = new CIRMenuItem("上级模块", Commands.CMDGraphMoniLastModul, ECommonICON.BMLastModul);
            Items.Add(itemLastModul);

            itemNextModul = new CIRMenuItem("子模块", Commands.CMDGraphMoniNextModul, ECommonICON.BMNextModul);
            Items.Add(itemNextModul);

            Items.Add(new CIRMenuSplider());

            item = new CIRMenuItem("查看代码", Commands.CMDShowModulCodeFromMoniPage, ECommonICON.BMModulCode, MainWindowCommandBinding.F12);
            Items.Add(item);

            Items.Add(new CIRMenuSplider());

            item = new CIRMenuItem("到当前项", Commands.CMDRelationAndTreeToSelected, ECommonICON.BMRelationCurrItem);
            Items.Add(item);

            item = new CIRMenuItem("当前节点属性", Commands.CMDShowJobAttribute, ECommonICON.BMJobAttribute);
            Items.Add(item);
            #endregion
            item = null;
            this.Opened += ContextMenuJobRelation_Opened;
        }

        #endregion

        #region 右键菜单打开

        /// <summary>
        /// Starts with every toggled item disabled, so a menu opened with no graph page or no
        /// module enables none of them and nothing carries over from the previous opening.
        /// </summary>
        private void ContextMenuJobRelation_Opened(object sender, RoutedEventArgs e)
        {
            itemNextModul.IsEnabled = false;
            itemMainModul.IsEnabled = false;
            itemLastModul.IsEnabled = false;
            itemSelectedNodeExpand.IsEnabled = false;
            itemSelectedNodeCollapse.IsEnabled = false;
            itemNextModul.IsEnabled = false;

            if (mCurrGraphMoni == null)
            {
                return;
            }
            
            if (mCurrGraphMoni.MModul == null)
            {
                return;
            }
            // With no selected job, the expand, collapse and child-module items stay disabled,
            // while the two module items below still follow the page's module.
            CData_Job job = mCurrGraphMoni.MModul.DataContainer_Job.SelectedJob;

            if (job != null)
            {
                // Job nodes cannot expand or collapse. Only a job node of type include leads to a
                // child module.
                itemSelectedNodeExpand.IsEnabled = (job.NodeAttr != EJobNodeAttr.jnaJobNode);
                itemSelectedNodeCollapse.IsEnabled = (job.NodeAttr != EJobNodeAttr.jnaJobNode);
                itemNextModul.IsEnabled = (job.NodeAttr == EJobNodeAttr.jnaJobNode && job.TypeName == "include");
            }

            // Both items are enabled only when the page shows a module other than the StartModul
            // reached through Parent.Parent.
            itemMainModul.IsEnabled = mCurrGraphMoni.MModul != mCurrGraphMoni.MModul.Parent.Parent.StartModul;
            itemLastModul.IsEnabled = mCurrGraphMoni.MModul != mCurrGraphMoni.MModul.Parent.Parent.StartModul;
        }

        #endregion

        #region 右键菜单点击

        /// <summary>
        /// Selects the root first because the tree's subtree calls act on the selected item; the
        /// root stays selected afterwards.
        /// </summary>
        private void itemCollpseAll_Click(object sender, RoutedEventArgs e)
        {
            mCurrGraphMoni.MGraphMoniPage.MJobNodeTree.MTreeView.RootNode.IsSelected = true;
            mCurrGraphMoni.MGraphMoniPage.MJobNodeTree.MTreeView.CollapseSelectedItemSubtree();
        }

        /// <summary>
        /// Same root-first order as collapse all, so the expansion covers the whole tree.
        /// </summary>
        private void itemExpandAll_Click(object sender, RoutedEventArgs e)
        {
            mCurrGraphMoni.MGraphMoniPage.MJobNodeTree.MTreeView.RootNode.IsSelected = true;
            mCurrGraphMoni.MGraphMoniPage.MJobNodeTree.MTreeView.ExpandSelectedItemSubtree();
        }

        /// <summary>
        /// Acts on whatever job node is already selected. Opened enables this item only for a
        /// selected node that is not a job node.
        /// </summary>
        private void itemCollpse_Click(object sender, RoutedEventArgs e)
        {
            mCurrGraphMoni.MGraphMoniPage.MJobNodeTree.MTreeView.CollapseSelectedItemSubtree();
        }

        /// <summary>
        /// Like the collapse item, it works on whatever node is currently selected.
        /// </summary>
        private void itemExpand_Click(object sender, RoutedEventArgs e)
        {
            mCurrGraphMoni.MGraphMoniPage.MJobNodeTree.MTreeView.ExpandSelectedItemSubtree();
        }
        #endregion


    }
}
