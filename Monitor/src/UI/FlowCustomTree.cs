  /*
   * Shows one flow as a tree: a root node for the flow, a bold main-module node under it, and
   * under each module first its job tree and then its child modules, built recursively. Assigning
   * a non-null MFlow builds the tree by adding to Items without clearing them. Every node gets
   * item_MouseDown so a right-click on its text selects it. Module and job nodes with children get
   * item_CheckClick, which selects the node and passes it to the base SetCheckItem. SetDefault
   * relies on itemMainModul, so it may only be called after MFlow is set.
   */
  using CIRComm;
using CIRData;
using CIRPub;
using CIRResources;
using WELVEMEX;
using System;
using System.Collections.Generic;
  using System.Windows.Controls;

  namespace Monitor.UI
  {
    /// <summary>
    /// 流程派发树结构
    /// </summary>
    public class FlowCustomTree : CIRTreeView
    {
        /// <summary>
        /// Assigned only in LoadTree and null before, so SetDefault dereferences null if MFlow was
        /// never set.
        /// </summary>
        private CIRTreeViewItem itemMainModul;
        /// <summary>
        /// 流程
        /// </summary>
        private CData_Flow mFlow;
        public CData_Flow MFlow
        {
            get { return mFlow; }
            set
            {
                mFlow = value;
                // Assigning null stores it but leaves the nodes already built.
                if (mFlow != null)
                {
                    LoadTree(mFlow);
                }
            }
        }
        private void item_CheckClick(object sender, EventArgs e)
        {
            CIRTreeViewItem item = sender as CIRTreeViewItem;
            if (item == null)
            {
                return;
            }
            item.IsSelected = true;
            SetCheckItem(item);
        }
        /// <summary>
        /// 加载流程树菜单
        /// </summary>
        /// <param name="flow">流程</param>
        private void LoadTree(CData_Flow flow)
        {
            // The flow node's Tag is the flow itself; its StartModul supplies the main module
            // below.
            CIRTreeViewItem item = new CIRTreeViewItem(SImageManager.ImageManager.CommonICON(ECommonICON.BMResourceNodeFlow).Source, flow.FlowName);
            item.Tag = flow;

            Items.Add(item);

            //加载主模块节点
            CData_Modul mainModul = (item.Tag as CData_Flow).StartModul;

            itemMainModul = new CIRTreeViewItem(SImageManager.ImageManager.CommonICON(ECommonICON.BMResourceNodeModule).Source, mainModul.ModulName, true);
            itemMainModul.MouseDown+=new System.Windows.Input.MouseButtonEventHandler(item_MouseDown);
            itemMainModul.MTextBlock.FontWeight = System.Windows.FontWeights.Bold;
            itemMainModul.MTextBlock.Foreground = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#666666"));
            // The prefix is added to whatever ToolTip the CIRTreeViewItem constructor gave the
            // node.
            itemMainModul.ToolTip = "主模块：" + itemMainModul.ToolTip;
            itemMainModul.Tag = mainModul;
            item.Items.Add(itemMainModul);

            // Builds the whole subtree, jobs and nested modules, under the main module before
            // anything is selected or expanded.
            LoadModulNode(itemMainModul);
            // Selecting the root first lets ExpandSelectedItemSubtree open the whole tree, the
            // same pattern the expand-all menu item uses.
            RootNode.IsSelected = true;

            ExpandSelectedItemSubtree();
        }

        void item_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            CIRTreeViewItem item = sender as CIRTreeViewItem;
            // Only a right-click on the node's text block selects it, so context-menu commands
            // that work on the selected node act on the node under the pointer.
            if (e.RightButton == System.Windows.Input.MouseButtonState.Pressed && item.MTextBlock == e.Source)
            {
                item.IsSelected = true;
            }
        }
        /// <summary>
        /// 加载模块树菜单
        /// </summary>
        /// <param name="item">模块数据节点</param>
        private void LoadModulNode(CIRTreeViewItem item)
        {
            if (item.Tag is CData_Modul)
            {
                // Jobs are added before child modules, so within a module the job nodes come first
                // in Items.
                LoadJobNodeToModul(item, null);

                CIRTreeViewItem childItem = null;
                //加载子模块                       
                CData_Modul modulData = item.Tag as CData_Modul;
                // Child modules are found through the parent container's GetChildsModul. A null
                // result leaves the module without item_CheckClick from this branch.
                List<CData_Modul> listChilds = modulData.Parent.GetChildsModul(modulData);
                if (listChilds != null)
                {
                    item.CheckClick += new EventHandler(item_CheckClick);
                    if (listChilds.Count > 0)
                    {
                        // A module is marked as a tree only when it really has child modules; each
                        // child is then built the same way by recursion.
                        item.IsTreeState = true;
                        foreach (CData_Modul child in listChilds)
                        {
                            childItem = new CIRTreeViewItem(SImageManager.ImageManager.CommonICON(
                            ECommonICON.BMResourceNodeModule).Source, child.ModulName, true);
                            childItem.MouseDown += new System.Windows.Input.MouseButtonEventHandler(item_MouseDown);
                            childItem.MTextBlock.FontWeight = System.Windows.FontWeights.Bold;
                            childItem.MTextBlock.Foreground = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#666666"));
                            childItem.ToolTip = "模块：" + childItem.ToolTip;

                            childItem.Tag = child;
                            item.Items.Add(childItem);

                            //递归加载子模块
                            LoadModulNode(childItem);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 从模块任务信息
        /// </summary>
        /// <param name="item">节点</param>
        /// <param name="node">任务数据节点</param>
        private void LoadJobNodeToModul(CIRTreeViewItem item, CTreeListNode<CData_Job> node)
        {
            if (item.Tag is CData_Modul)
            {
                CData_Modul modulData = item.Tag as CData_Modul;
                // Each module has one root job node. In this branch the node parameter is not
                // used, which is why LoadModulNode passes null.
                CTreeListNode<CData_Job> job = modulData.DataContainer_Job.RootNode();
                if (job != null)
                {
                    CIRTreeViewItem childItem = this.GetJobItem(job);
                    if (childItem == null)
                    {
                        // If the root job's type is unknown, GetJobItem gives null and the
                        // module's whole job tree is skipped.
                        return;
                    }

                    item.IsTreeState = true;
                    item.CheckClick += new EventHandler(item_CheckClick);
                    item.Items.Add(childItem);

                    LoadJobNodeToModul(childItem, job);
                }
            }
            else if (item.Tag is CData_Job)
            {
                item.CheckClick += new EventHandler(item_CheckClick);
                // node is the list node that matches item, passed by the recursive call, so it is
                // non-null here.
                if (node.Childs.Count > 0)
                {
                    item.IsTreeState = true;
                    CIRTreeViewItem childItem;
                    foreach (CTreeListNode<CData_Job> childNode in node.Childs)
                    {
                        childItem = this.GetJobItem(childNode);
                        if (childItem == null)
                        {
                            // A child whose job type is unknown is skipped together with all of
                            // its descendants.
                            continue;
                        }
                        item.Items.Add(childItem);

                        //递归 
                        LoadJobNodeToModul(childItem, childNode);
                    }
                }
            }
        }

        /// <summary>
        /// 得到任务结点
        /// </summary>
        /// <param name="jrn">任务结点</param>
        /// <returns>树结点</returns>
        private CIRTreeViewItem GetJobItem(CTreeListNode<CData_Job> jrn)
        {
            CIRTreeViewItem childItem = null;
            // Serial and parallel nodes get fixed images and tooltip prefixes. Other type names
            // are looked up in the job-type container, and an unknown name returns null so the
            // caller skips the node.
            if (jrn.Data.TypeName == "serial")
            {
                childItem = new CIRTreeViewItem(SImageManager.ImageManager.GetJobTreeImageDefault(EJobNodeImageType.Serial).Source, jrn.Data.Name, true);
                childItem.MTextBlock.Foreground = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#666666"));
                childItem.ToolTip = "串行节点：" + childItem.ToolTip;
            }
            else if (jrn.Data.TypeName == "parallel")
            {
                childItem = new CIRTreeViewItem(SImageManager.ImageManager.GetJobTreeImageDefault(EJobNodeImageType.Parallel).Source, jrn.Data.Name, true);
                childItem.MTextBlock.Foreground = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#666666"));
                childItem.ToolTip = "并行节点：" + childItem.ToolTip;
            }
            else
            {
                CData_JobType jobType = SDataContainerJobType.MCDataContainer_JobType.GetByName(jrn.Data.TypeName);
                if (jobType == null)
                {
                    return null;
                }

                childItem = new CIRTreeViewItem(jobType.TreeICONSource, jrn.Data.Name, true);
            }
            // The Tag carries the job data, and FlowCustomGrid.Refresh tells nodes apart by this
            // Tag's type.
            childItem.Tag = jrn.Data;
            childItem.MouseDown += new System.Windows.Input.MouseButtonEventHandler(item_MouseDown);
            return childItem;
        }

        /// <summary>
        /// 得到树上右键菜单
        /// </summary>
        private CIRContextMenu GetTreeContextMenu()
        {
            CIRContextMenu menu = new CIRContextMenu();

            CIRMenuItem item1 = new CIRMenuItem("展开选中节点", null, ECommonICON.BMResourceExpand);
            menu.Items.Add(item1);
            // Expand and collapse here act on the currently selected node, which item_MouseDown
            // sets on right-click.
            item1.Click += delegate(object sender, System.Windows.RoutedEventArgs e) { this.ExpandSelectedItemSubtree(); };

            CIRMenuItem item2 = new CIRMenuItem("收缩选中节点", null, ECommonICON.BMResourceCollapse);
            menu.Items.Add(item2);
            item2.Click += delegate(object sender, System.Windows.RoutedEventArgs e)
            { this.CollapseSelectedItemSubtree(); };

            menu.Items.Add(new CIRMenuSplider());

            CIRMenuItem item3 = new CIRMenuItem("展开所有节点", null, ECommonICON.BMResourceExpand);
            menu.Items.Add(item3);
            item3.Click += delegate(object sender, System.Windows.RoutedEventArgs e)
            {
                // Selecting the root first turns the selected-node command into a whole-tree one.
                this.RootNode.IsSelected = true;
                this.ExpandSelectedItemSubtree();
            };

            CIRMenuItem item4 = new CIRMenuItem("收缩所有节点", null, ECommonICON.BMResourceCollapse);
            menu.Items.Add(item4);
            item4.Click += delegate(object sender, System.Windows.RoutedEventArgs e)
            {
                this.RootNode.IsSelected = true;
                this.CollapseSelectedItemSubtree();
            };

            return menu;
        }   
        /// <summary>
        /// 设置默认节点
        /// </summary>
        public void SetDefault()
        {
            // Checks and selects the main module, then passes it to SetCheckItem, which
            // item_CheckClick also calls.
            this.itemMainModul.IsChecked = true;
            this.itemMainModul.IsSelected = true;
            this.SetCheckItem(this.itemMainModul);
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        public FlowCustomTree()
        {
            // One menu is built per tree instance and shared by all its nodes.
            this.ContextMenu = this.GetTreeContextMenu();
        }
    }
  }
