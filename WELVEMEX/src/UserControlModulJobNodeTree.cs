/*
 * Shows a module's job tree in a CIRTreeView and keeps it in step with the module's job container
 * in both directions. Assigning MModul subscribes to the container's selection, relation and
 * job-field events, then rebuilds: LoadTreeData adds the root item and AddNodeChilds recurses
 * through the container's ChildNodes. Every item's Tag holds its CTreeListNode<CData_Job>, and the
 * lookups match on that tag. User actions flow back into the container: selecting or pressing a
 * node sets SelectedJob, and a drop ends in NodePlate_NodePlateDragEnd, which validates it and
 * calls Add or MoveTo. Relation changes arriving from the container are patched into the existing
 * items instead of reloading.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

using CIRPub;
using CIRData;
using CIRResources;
using static CIRResources.SImageManager;

namespace WELVEMEX
{
    /// <summary>
    /// 工艺流程树
    /// </summary>
    public class UserControlModulJobNodeTree : UserControl, IDisposable
    {
        /// <summary>
        /// The tree is the control's entire content, set in Init.
        /// </summary>
        private CIRTreeView tree = new CIRTreeView();                  // 控件树
        /// <summary>
        /// Drop marker shared by the drag handlers: node_PreviewDragEnter sets its target and
        /// position, and its NodePlateDragEnd event triggers the drop handling that reads its
        /// source, target and insert way.
        /// </summary>
        private TreeDragPanle mTreeDragPanle = new TreeDragPanle();     // 拖拽信息
        /// <summary>
        /// Applied to each non-root item's AllowDrop, and consulted when an item is created to
        /// decide whether that item can start a drag.
        /// </summary>
        private bool mIsAcceptDrag = true;                              // 接受拖拽

        /// <summary>
        /// Given to every item the tree builds, the root included, when it is non-null; the tree's
        /// own menu is set separately in the constructors.
        /// </summary>
        private ContextMenu contextMenuJobNodeTree = null;                  //工艺节点右键菜单

        private CData_Modul mModulObject;                              // 模块数据对象

        #region 节点操作

        // 查找一个节点
        private CIRTreeViewItem FindItemByNodeName(CIRTreeViewItem item, string name)
        {
            // Depth-first, pre-order search by job name, so when names repeat the first match in
            // display order wins.
            if (null == item)
            {
                return null;
            }

            CTreeListNode<CData_Job> jnode = item.Tag as CTreeListNode<CData_Job>;
            if (jnode.Data.Name == name)
            {
                return item;
            }

            foreach (var child in item.Items)
            {
                CIRTreeViewItem got_item = FindItemByNodeName(child as CIRTreeViewItem, name);
                if (null != got_item)
                {
                    return got_item;
                }
            }

            return null;
        }

        // 查找一个节点(从根节点查找)
        private CIRTreeViewItem FindItemByJob(CData_Job job)
        {
            // Resolves the job to its tree-list node first, then asks the tree for the item tagged
            // with that node, so this lookup goes by node identity rather than by name.
            CTreeListNode<CData_Job> mnode = mModulObject.DataContainer_Job.TreeList.FindNode(job);
            return tree.FindItemFromRootByTag(mnode);
        }

        // 增加一个节点
        private CIRTreeViewItem AddOneItemNode(CIRTreeViewItem item, CTreeListNode<CData_Job> jobtreenode, EJobInsertWay insertway)
        {
            CData_Job job = jobtreenode.Data;
            CIRTreeViewItem tvnode;
            // serial and parallel jobs use built-in images; any other type takes its icon from the
            // job type registered under the same TypeName.
            if (job.TypeName == "serial")
            {
                tvnode = new CIRTreeViewItem(ImageManager.GetJobTreeImageDefault(EJobNodeImageType.Serial).Source, jobtreenode.Data.Name);
            }
            else if (job.TypeName == "parallel")
            {
                tvnode = new CIRTreeViewItem(ImageManager.GetJobTreeImageDefault(EJobNodeImageType.Parallel).Source, jobtreenode.Data.Name);
            }
            else
            {
                CData_JobType jobtype = SDataContainerJobType.MCDataContainer_JobType.GetByName(jobtreenode.Data.TypeName);
                tvnode = new CIRTreeViewItem(jobtype.TreeICONSource, jobtreenode.Data.Name);
            }

            // A null parent marks the root item, which never accepts drops and is added straight
            // to the tree's top level.
            if (null == item)
            {
                tvnode.AllowDrop = false;
            }
            else
            {
                tvnode.AllowDrop = mIsAcceptDrag;
            }
            
            tvnode.PreviewDragEnter += new DragEventHandler(node_PreviewDragEnter);
            // The tag links the item back to its data node; every lookup, move and delete in this
            // control compares tags.
            tvnode.Tag = jobtreenode;
            tvnode.MouseDown += item_MouseDown;

            // 增加到树上
            if (null == item)
            {
                tree.Items.Add(tvnode);
                return tvnode;
            }
            // Insert_Childs appends under item; Insert_Down puts the new item right after item
            // among its siblings, and any other way puts it right before. Example: item at sibling
            // index 2 gives index 3 for Insert_Down, otherwise index 2, which pushes item to 3.
            if (insertway == EJobInsertWay.Insert_Childs)
            {
                item.Items.Add(tvnode);
            }
            else if (item.Parent is CIRTreeViewItem)
            {
                CIRTreeViewItem parentitem = item.Parent as CIRTreeViewItem;
                int pos = parentitem.Items.IndexOf(item);
                if (insertway == EJobInsertWay.Insert_Down)
                {
                    parentitem.Items.Insert(pos + 1, tvnode);
                }
                else
                {
                    parentitem.Items.Insert(pos, tvnode);   
                }
                
            }

            // begin and end jobs, the root, and items created while dragging is off get no
            // drag-start handler. This is decided once, at creation: later IsAcceptDrag changes
            // only update AllowDrop.
            if (jobtreenode.Data.TypeName != "begin" && jobtreenode.Data.TypeName != "end" )
            {
                if (null != item && mIsAcceptDrag)
                {
                    tvnode.MyMouseLeftButtonDown += new EventHandler(node_MyMouseLeftButtonDown);
                }
            }

            return tvnode;
        }

        // 工艺节点鼠标按下
        private void node_MyMouseLeftButtonDown(object sender, EventArgs e)
        {
            if (sender is CIRTreeViewItem)
            {
                CIRTreeViewItem nodetemp = sender as CIRTreeViewItem;

                // The job is selected in the container before the checks, so pressing the root,
                // begin or end still selects it even though they cannot be dragged.
                mModulObject.DataContainer_Job.SelectedJob = (nodetemp.Tag as CTreeListNode<CData_Job>).Data;

                if (nodetemp == tree.RootNode
                    || (nodetemp.Tag as CTreeListNode<CData_Job>).Data.TypeName == "begin"
                    || (nodetemp.Tag as CTreeListNode<CData_Job>).Data.TypeName == "end")
                {
                    return;
                }

                if (mIsAcceptDrag)
                {
                    // The item itself is the drag data, which lets node_PreviewDragEnter spot a
                    // hover over the item being dragged by comparing it with
                    // GetData(typeof(CIRTreeViewItem)).
                    DragDrop.DoDragDrop(nodetemp, nodetemp, DragDropEffects.Copy);
                }
            }
        }


        // 增加节点的所有子节点
        private void AddNodeChilds(CIRTreeViewItem item)
        {
            // The job context menu is set here, so every item that passes through this recursion
            // receives it.
            if (null != contextMenuJobNodeTree)
            {
                item.ContextMenu = contextMenuJobNodeTree;
            }
           
            CTreeListNode<CData_Job> mynode = item.Tag as CTreeListNode<CData_Job>;
            // Children are taken from the container, not from the item, so the view follows the
            // container's order.
            List<CTreeListNode<CData_Job>> childnodes = mModulObject.DataContainer_Job.ChildNodes(mynode);

            if (childnodes.Count == 0)
            {
                return;
            }


             
            foreach (var subjobnode in childnodes)
            {
                CIRTreeViewItem childitem = AddOneItemNode(item, subjobnode, EJobInsertWay.Insert_Childs);
                
                // Each child's whole subtree is built before its next sibling is added, so
                // recursion depth equals the job tree's depth.
                AddNodeChilds(childitem);
            }
        }

        // 加载树型数据
        private void LoadTreeData()
        {
            // Always rebuilds from scratch; with no root node in the container the tree stays
            // empty.
            tree.Clear();

   
            CTreeListNode<CData_Job> rootnode = mModulObject.DataContainer_Job.RootNode();
            if (null == rootnode)
            {
                return;
            }
            CIRTreeViewItem root = AddOneItemNode(null,
                        rootnode,
                        EJobInsertWay.Insert_Childs);
            if (null != contextMenuJobNodeTree)
            {
                root.ContextMenu = contextMenuJobNodeTree;
            }


            AddNodeChilds(root);
            
            // Re-applies the flag so AllowDrop on every item below the root matches mIsAcceptDrag.
            IsAcceptDrag = mIsAcceptDrag;
        }

        private void tree_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            CIRTreeViewItem selcteditem = (CIRTreeViewItem)e.NewValue;
            // A cleared selection gives null and is ignored.
            if (null == selcteditem)
            {
                return;
            }

            CTreeListNode<CData_Job> jobnode = (CTreeListNode<CData_Job>)selcteditem.Tag;
            if (null != jobnode)
            {
                if (null != jobnode.Data)
                {
                    mModulObject.DataContainer_Job.SelectedJob = jobnode.Data;
                }
            }
        }

        void item_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (sender is CIRTreeViewItem)
            {
                
                // A right-click on the item's own title text selects the item, so its context menu
                // acts on the node under the mouse. MouseDown bubbles through ancestor items, but
                // there e.Source is a descendant's TextBlock, which differs from the ancestor's
                // own title, so only the clicked item is selected.
                if (e.Source is TextBlock)
                {
                    
                    TextBlock tb = e.Source as TextBlock;
                    CIRTreeViewItem citem = sender as CIRTreeViewItem;
                    Grid gd = citem.Header as Grid;
                    TextBlock ctb = gd.Children[2] as TextBlock;//取得CIRTreeViewItem Grid中的第3个元素，如果严重依赖Grid及TextBlock，以后Grid中的元素变化时可能导致下面判断出错。
                    if (tb == ctb && e.RightButton == MouseButtonState.Pressed)
                    {
                        (sender as CIRTreeViewItem).IsSelected = true;
                    }
                }
               
            }
        }


        // 当前工艺节点变化
        void DataContainer_Job_SelectedChange(object sender, EventArgs e)
        {
            // The match is by job name, starting from the first top-level item, so with duplicate
            // names the first in pre-order is selected. A null SelectedJob leaves the current
            // selection as it is.
            if (tree.Items.Count <= 0)
            {
                return;
            }

            if (null!=tree.Items[0] && tree.Items[0] is CIRTreeViewItem)
            {
                CIRTreeViewItem root = tree.Items[0] as CIRTreeViewItem;
                if (null != mModulObject.DataContainer_Job.SelectedJob)
                {
                    CIRTreeViewItem item = FindItemByNodeName(root, mModulObject.DataContainer_Job.SelectedJob.Name);
                    if (null != item)
                    {
                        item.IsSelected = true;
                    }
                }
            }
        }
        #endregion




        // 增加拖拽目标提示控件
        private void node_PreviewDragEnter(object sender, DragEventArgs e)
        {
            CIRTreeViewItem addNode = sender as CIRTreeViewItem;
            // Entering an item during a drag selects it, which marks it as the prospective drop
            // target.
            addNode.IsSelected = true;

            // Hovering the dragged item over itself hides the marker and keeps the previous target
            // unchanged.
            if (addNode == e.Data.GetData(typeof(CIRTreeViewItem)))
            {
                mTreeDragPanle.Visibility = Visibility.Hidden;
                return;
            }
            
            mTreeDragPanle.TarGetObject = addNode.Tag as CTreeListNode<CData_Job>;
            
            // The marker is placed in this control's parent, which must be a Grid.
            Grid treeGrid = this.Parent as Grid;
            
            mTreeDragPanle.Visibility = Visibility.Visible;
            // The marker is 28 high and starts 4 above the item's top, with 3 on each side; for an
            // item whose top is at Y=100 in the grid, it spans 96 to 124.
            Point pPoint = addNode.TranslatePoint(new Point(0, 0), treeGrid);
            mTreeDragPanle.VerticalAlignment = VerticalAlignment.Top;
            mTreeDragPanle.Height = 28;
            mTreeDragPanle.Margin = new Thickness(3, pPoint.Y - 4, 3, 0);

            // Removing and re-adding makes the marker the Grid's last child, so it draws above
            // children added after it.
            if (!treeGrid.Children.Contains(mTreeDragPanle))
            {
                treeGrid.Children.Add(mTreeDragPanle);
            }
            else
            {
                treeGrid.Children.Remove(mTreeDragPanle);
                treeGrid.Children.Add(mTreeDragPanle);
            }
        }

        // 拖拽操作结束
        void NodePlate_NodePlateDragEnd(object sender, EventArgs e)
        {
            // 节点向树型中拖
            if (mTreeDragPanle.SourceObject is UserContrlNodeButton)
            {
                // The palette button's text is used as the new job's type name.
                string nodetype = (mTreeDragPanle.SourceObject as UserContrlNodeButton).Text;
                CTreeListNode<CData_Job> targetnode = mTreeDragPanle.TarGetObject as CTreeListNode<CData_Job>;

                // begin and end cannot be added from the palette; such drops are silently dropped.
                if (nodetype == "begin" || nodetype == "end")
                {
                    return;
                }
                // Next to begin, a job may only go after it; next to end, only before it.
                if (targetnode.Data.TypeName == "begin" 
                    && mTreeDragPanle.DragWay != EJobInsertWay.Insert_Down)
                {
                    CIRMessageBox.ShowAlert("只能对begin节点之后增加节点");
                    return;
                }
                if (targetnode.Data.TypeName == "end"
                    && mTreeDragPanle.DragWay != EJobInsertWay.Insert_Up)
                {
                    CIRMessageBox.ShowAlert("只能对end节点之前增加节点");
                    return;
                }
                // From the palette, only group targets take children. The move branch
                // below checks instead that the target is not a plain job.
                if (targetnode.Data.NodeAttr != EJobNodeAttr.jnaGroupNode
                    && mTreeDragPanle.DragWay == EJobInsertWay.Insert_Childs)
                {
                    CIRMessageBox.ShowAlert("不能对非组节点增加子节点");
                    return;
                }
                
                // Only the container is changed here; this method does not touch the tree items
                // itself.
                mModulObject.DataContainer_Job.Add(targetnode, mTreeDragPanle.DragWay, nodetype);
            }
            // 树型中节点移动
            else if (mTreeDragPanle.SourceObject is CIRTreeViewItem)
            {
                CIRTreeViewItem startnode = mTreeDragPanle.SourceObject as CIRTreeViewItem;
                CTreeListNode<CData_Job> stnode = startnode.Tag as CTreeListNode<CData_Job>;
                CTreeListNode<CData_Job> tgnode = mTreeDragPanle.TarGetObject as CTreeListNode<CData_Job>;

                
                // The same begin and end placement rules apply when moving a node within the tree.
                if (tgnode.Data.TypeName == "begin"
                    && mTreeDragPanle.DragWay != EJobInsertWay.Insert_Down)
                {
                    CIRMessageBox.ShowAlert("只能对begin节点之后增加节点");
                    return;
                }
                if (tgnode.Data.TypeName == "end"
                    && mTreeDragPanle.DragWay != EJobInsertWay.Insert_Up)
                {
                    CIRMessageBox.ShowAlert("只能对end节点之前增加节点");
                    return;
                }
                if (tgnode.Data.NodeAttr == EJobNodeAttr.jnaJobNode
                    && mTreeDragPanle.DragWay == EJobInsertWay.Insert_Childs)
                {
                    CIRMessageBox.ShowAlert("不能对非组节点增加子节点");
                    return;
                }
                    
                // Dropping a node onto itself does nothing.
                if (tgnode == stnode)
                {
                    return;
                }

                // Walks the target's ancestors so a node cannot be moved into its own subtree.
                // Example: dragging A onto its grandchild C reaches A as C's grandparent and stops
                // the move.
                CTreeListNode<CData_Job> ancestor = tgnode.Parent;
                while (null != ancestor)
                {
                    if (ancestor == stnode)
                    {
                        CIRMessageBox.ShowAlert("节点不能变为自身的子节点");
                        return;
                    }
                    ancestor = ancestor.Parent;
                }

                mModulObject.DataContainer_Job.MoveTo(stnode, tgnode, mTreeDragPanle.DragWay);
            }
        }
        #region 处理关联数据变化
        private CIRTreeViewItem DeleteOneItem(CIRTreeViewItem parentitem, CTreeListNode<CData_Job> delnode)
        {
            // Finds the first item below parentitem tagged with delnode, detaches it from its
            // parent and returns it together with its subtree. Returns null when nothing matches
            // or when parentitem itself carries delnode, so the starting item is never removed.
            if (null == parentitem)
            {
                return null;
            }
            if (parentitem.Tag == delnode)
            {
                return null;
            }

            foreach (var item in parentitem.Items)
            {
                CIRTreeViewItem childitem = item as CIRTreeViewItem;
                if (childitem.Tag == delnode)
                {
                    // Returning straight after Remove keeps the foreach from continuing over the
                    // collection it just changed.
                    parentitem.Items.Remove(childitem);
                    return childitem;
                }
                CIRTreeViewItem targetitem = DeleteOneItem(childitem, delnode);
                if (null != targetitem)
                {
                    return targetitem;
                }
            }
            return null;
        }
        private void AddTreeViewItem(CIRTreeViewItem toitem, CIRTreeViewItem additem, EJobInsertWay insertway)
        {

            // Uses the same placement rules as AddOneItemNode, but for an existing item, which
            // keeps its whole subtree of children.
            if (insertway == EJobInsertWay.Insert_Childs)
            {
                toitem.Items.Add(additem);
            }
            else if (toitem.Parent is CIRTreeViewItem)
            {
                CIRTreeViewItem parentitem = toitem.Parent as CIRTreeViewItem;
                int pos = parentitem.Items.IndexOf(toitem);
                if (insertway == EJobInsertWay.Insert_Down)
                {
                    parentitem.Items.Insert(pos + 1, additem);
                }
                else
                {
                    parentitem.Items.Insert(pos, additem);   
                }
            }
        }
        void DataContainer_Job_RelationChanged(object sender, EventArgs e)
        {
            // Events that arrive before a module is set are ignored.
            if (null == mModulObject)
            {
                return;
            }

            // The event is skipped when the displayed root is not the container's current root,
            // because the items would not match the container's nodes.
            if (mModulObject.DataContainer_Job.RootNode()!=tree.RootNode.Tag)
            {
                return;
            }
            // Only events from this module's own container, compared by reference, are applied.
            if (sender is CDataContainer_Job && (sender as CDataContainer_Job) == mModulObject.DataContainer_Job)
            {
                

                EventRelationChangedArgs relationArgs = e as EventRelationChangedArgs;
                if (null == relationArgs)
                {
                    return;
                }
                if (relationArgs.RelationChangeFlag == ERelationChangeFlag.Move)
                {
                    CIRTreeViewItem tree_itemroot = tree.RootNode;
                    CIRTreeViewItem tree_itemmove = DeleteOneItem(tree_itemroot, relationArgs.FromPos);

                    CIRTreeViewItem tree_itemto = FindItemByJob(relationArgs.ToPos.Data);
                    if (null == tree_itemmove || null== tree_itemto)
                    {
                        return;
                    }
                    (tree_itemmove.Tag as CTreeListNode<CData_Job>).Data.Parent = mModulObject.DataContainer_Job;
                    AddTreeViewItem(tree_itemto, tree_itemmove, relationArgs.JobInsertWay);
                }
                else if (relationArgs.RelationChangeFlag == ERelationChangeFlag.Delete)
                {
                    CIRTreeViewItem tree_itemroot = tree.RootNode;
                    // Removing the item also removes its whole subtree from the view.
                    DeleteOneItem(tree_itemroot, relationArgs.ChangeJobTreeNode);
                }
                else
                {
                   
                    // Any other flag is treated as an addition: the new node is placed relative to
                    // FromPos's item, and its children are built recursively.
                    CIRTreeViewItem tree_itemto = FindItemByJob(relationArgs.FromPos.Data);
                    if (null != tree_itemto)
                    {
                        AddNodeChilds(AddOneItemNode(tree_itemto,relationArgs.ChangeJobTreeNode,relationArgs.JobInsertWay));
                    }
                }
            }
           

        }

        void DataContainer_Job_JobChanged(object sender, EventArgs e)
        {
            if (null==mModulObject)
            {
                return;
            }

            EventJobFieldValueChangeArgs eargs = e as EventJobFieldValueChangeArgs;
            if (null == eargs)
            {
                return;
            }
            // Only name changes affect the tree.
            if (eargs.JobFieldID != EJobFieldID.Name)
            {
                return;
            }
            

            string newname = eargs.NewValue as string;
            CData_Job job = sender as CData_Job;
            // The item is found by node identity, not by name, because the name is the thing that
            // has just changed.
            CIRTreeViewItem item = FindItemByJob(job);
            if (null == item)
            {
                return;
            }


            item.Title = newname;
        }

        #endregion

        #region 属性

        public CIRTreeView MTreeView
        {
            get { return tree; }
        }

        /// <summary>
        /// Sets AllowDrop on every descendant of node but not on node itself, so the root keeps the
        /// false it got at creation.
        /// </summary>
        private void SetIsAcceptDrag(CIRTreeViewItem node)
        {
            foreach (var childnode in node.Items)
            {
                CIRTreeViewItem childnoede1 = childnode as CIRTreeViewItem;
                if (null!= childnoede1)
                {
                    childnoede1.AllowDrop = mIsAcceptDrag;
                    SetIsAcceptDrag(childnoede1);
                }
                
            }
        }
        public bool IsAcceptDrag
        {
            set
            {
                // Write-only. It also sets the control's own AllowDrop and updates every existing
                // item below the root.
                mIsAcceptDrag = value;
                this.AllowDrop = mIsAcceptDrag ;
                CIRTreeViewItem nodeitem = tree.RootNode;
                if (null != nodeitem)
                {
                    SetIsAcceptDrag(nodeitem);
                }
                

            }
        }
        // 模块对象
        public CData_Modul MModul
        {
            set
            {
                // Assigning the same module again does nothing, so events are not subscribed twice
                // and the tree is not reloaded.
                if (mModulObject != value)
                {
                    // The old container is unhooked first, so it no longer drives this view.
                    if (null != mModulObject)
                    {
                        mModulObject.DataContainer_Job.RelationChanged -= DataContainer_Job_RelationChanged;
                        mModulObject.DataContainer_Job.JobChanged -= DataContainer_Job_JobChanged;
                        mModulObject.DataContainer_Job.SelectedChange -= DataContainer_Job_SelectedChange;
                    }

                    mModulObject = value;
                    // A null value throws, but only after the old module was unhooked and the
                    // field cleared.
                    if (null == mModulObject)
                    {
                        throw new Exception("模块数据为空!");
                    }
                    mModulObject.DataContainer_Job.SelectedChange += DataContainer_Job_SelectedChange;
                    mModulObject.DataContainer_Job.RelationChanged += DataContainer_Job_RelationChanged;
                    mModulObject.DataContainer_Job.JobChanged += DataContainer_Job_JobChanged;
                    // Handlers are attached before the load.
                    LoadTreeData();
                }
            }
        }
        #endregion

        #region 方法
        public void LoadTree()
        {
            // Full rebuild from the current module, which MModul must already have set.
            LoadTreeData();
        }

        #endregion

        #region 初始

        private void Init()
        {
            // Hooks the selection and drop-end handlers that the rest of the control relies on;
            // both constructors call this first.
            this.Content = tree;
            tree.SelectedItemChanged += tree_SelectedItemChanged;
            mTreeDragPanle.NodePlateDragEnd += NodePlate_NodePlateDragEnd;
            BorderThickness=new Thickness(1,1,1,1);
            BorderBrush = Brushes.Gray;

        }
        public UserControlModulJobNodeTree(ContextMenu jobnodeContextMenu,ContextMenu treeContextMenu)
        {
            // Without a module the tree stays empty until MModul is assigned.
            Init();
            contextMenuJobNodeTree = jobnodeContextMenu;
            tree.ContextMenu = treeContextMenu;
        }
        public UserControlModulJobNodeTree(CData_Modul module, ContextMenu jobnodeContextMenu, ContextMenu treeContextMenu)
        {
            Init();
            contextMenuJobNodeTree = jobnodeContextMenu;
            tree.ContextMenu = treeContextMenu;
            // The context menus are stored before MModul is assigned, because assigning it loads
            // the tree and gives each item the job menu.
            MModul = module;
        }
        #endregion

        #region IDisposable 成员

        public void Dispose()
        {
            // Unhooks the container events so the container stops calling into this control.
            // Afterwards the tree and drag fields are null, and the control cannot be used again.
            if (null != mModulObject)
            {
                mModulObject.DataContainer_Job.RelationChanged -= DataContainer_Job_RelationChanged;
                mModulObject.DataContainer_Job.JobChanged -= DataContainer_Job_JobChanged;
                mModulObject.DataContainer_Job.SelectedChange -= DataContainer_Job_SelectedChange;
            }
            mTreeDragPanle = null;
            contextMenuJobNodeTree = null;
            tree.ContextMenu = null;
            tree.Clear();
            tree = null;
            mModulObject = null;
        }

        #endregion
    }
}
