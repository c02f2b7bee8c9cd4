/*
 * Shows the project data as a lazily loaded tree, with one root node for the project and
 * applications, flows and modules beneath it. Project, application and flow nodes start with a
 * placeholder Grid child so they can be expanded, and item_Expanded swaps it for real children on
 * the first expansion. A flow's modules are added in one pass, with their code compiled into the
 * tree unless Refresh is rebuilding. Context menus are kept per node type in fields used by
 * AddOneNode and are pushed onto nodes already in the tree when set. Flow icons follow the flow's
 * state through FlowChanged, and double-clicking a module focuses or opens its graph page.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CIRData;
using CIRPub;
using CIRResources;
using WELVEMEX;

namespace Monitor.UI
{
    /// <summary>
    /// Only the constructor that takes project data builds the tree; the parameterless one leaves
    /// it unset.
    /// </summary>
    public class ResourceTreeContent : UserControl
    {
        #region 成员变量定义
        private CIRContextMenu rootCIRContextMenu; //工程列表右键菜单
        private CIRContextMenu appCIRContextMenu; //应用程序右键菜单
        private CIRContextMenu flowCIRContextMenu; //作业流右键菜单
        private CIRContextMenu modulCIRContextMenu; //控制模块右键菜单
        private CIRContextMenu modulrootCIRContextMenu; //根模块右键菜单
        /// <summary>
        /// Project data the tree is built from; item_Expanded reads applications from this field
        /// rather than from the root node's Tag.
        /// </summary>
        private CIRData.CIRData cirData;
        private CIRTreeView tree; //给ResourceTreeContent添加一个tree
        #endregion

        public CIRTreeView MTreeView
        {
            get { return tree; }
        }

        //根节点
        public CIRTreeViewItem RootTreeViewItem
        {
            get { return tree.RootNode; }
        }

        /// <summary>
        /// Works with node Tags, not tree items. The getter returns the selected item's data
        /// object, or null. The setter selects the first listed item whose Tag is that same object
        /// and then calls ToSelectItem; with no match nothing changes.
        /// </summary>
        public object SelectedItem
        {
            get
            {
                object item = null;
                if (tree.SelectedItem is TreeViewItem)
                {
                    var value = (TreeViewItem) tree.SelectedItem;
                    item = value.Tag;
                }
                return item;
            }
            set
            {
                TreeViewItem treeItem = tree.TreeItemList.Find(c => c.Tag == value);
                if (treeItem != null)
                {
                    treeItem.IsSelected = true;
                    ToSelectItem();
                }
            }
        }

        /// <summary>
        /// Each menu setter stores the menu for nodes that AddOneNode creates later, and also hands
        /// it to SetCIRContextMenu for nodes already built.
        /// </summary>
        public CIRContextMenu MCIRContextMenuRoot
        {
            set
            {
                rootCIRContextMenu = value;
                SetCIRContextMenu(value);
            }
        }

        public CIRContextMenu MCIRContextMenuApp
        {
            set
            {
                appCIRContextMenu = value;
                SetCIRContextMenu(value);
            }
        }

        public CIRContextMenu MCIRContextMenuFlow
        {
            set
            {
                flowCIRContextMenu = value;
                SetCIRContextMenu(value);
            }
        }

        public CIRContextMenu MCIRContextMenuModul
        {
            set
            {
                modulCIRContextMenu = value;
                SetCIRContextMenu(value);
            }
        }

        public CIRContextMenu MCIRContextMenuModulRoot
        {
            get { return modulrootCIRContextMenu; }
            set
            {
                modulrootCIRContextMenu = value;
                SetCIRContextMenu(value);
            }
        }

        #region 公开

        public void ToSelectItem()
        {
            tree.ToSelectedItem();
        }

        /// <summary>
        /// Acts on the selected item, not the whole tree; InitTree calls it while the root is the
        /// selected node.
        /// </summary>
        public void ExpandAll()
        {
            tree.ExpandSelectedItemSubtree();
        }

        public void CollapseAll()
        {
            tree.CollapseSelectedItemSubtree();
        }

        /// <summary>
        /// Rebuilds one flow node in place. A null flow removes the node from its parent items
        /// control. Otherwise the node's children are replaced by the flow's start module and every
        /// module below it.
        /// </summary>
        public void UpdateTreeNodeData(CIRTreeViewItem parentnode, CData_Flow flow)
        {
            if (flow == null)
            {
                var owner = parentnode.Parent as ItemsControl;
                if (owner != null)
                {
                    owner.Items.Remove(parentnode);
                }
                return;
            }

            // Children, including any placeholder, are cleared first so the module nodes added
            // below do not sit alongside old ones.
            parentnode.Items.Clear();
            parentnode.Tag = flow;

            string toolString = flow.FlowName + "\r\n备注：" + flow.Desc;
            parentnode.MTextBlock.Text = flow.FlowName;
           
            if (flow.StartModul != null)
            {
                CIRTreeViewItem node = AddOneNode(parentnode, flow.StartModul);
                AddAllModulForFlow(node, flow.StartModul);
            }
        }

        #endregion

        #region 私有

        /// <summary>
        /// Maps the flow's run state to an icon. Any state not listed keeps the plain flow icon.
        /// </summary>
        private void SetFlowState(CData_Flow flow, CIRTreeViewItem item)
        {
            var img = ECommonICON.BMResourceNodeFlow;

            switch (flow.State)
            {
                case EFlowState.fstInit:
                    img = ECommonICON.BMResourceNodeFlow;
                    break;
                case EFlowState.fstEnd:
                    img = ECommonICON.BMTreeFlowEnd;
                    break;
                case EFlowState.fstRunning:
                    img = ECommonICON.BMTreeFlowRunning;
                    break;
                // A beginning flow shows the same icon as a running one.
                case EFlowState.fstBeginning:
                    img = ECommonICON.BMTreeFlowRunning;
                    break;
            }

            item.ICONSource = SImageManager.ImageManager.CommonICON(img).Source;
        }

        //为树形菜单than添加右键菜单
        private void SetCIRContextMenu(CIRContextMenu CIRContextMenu)
        {
            // With no root node yet, the menu is only stored in its field and reaches nodes as
            // AddOneNode creates them.
            CIRTreeViewItem node = RootTreeViewItem;
            if (node == null)
            {
                return;
            }
            // Only a menu of type ResourceTreeContextMenuTreeView is put on the root node itself;
            // other menus reach descendants through the walk below.
            if (CIRContextMenu is ResourceTreeContextMenuTreeView)
            {
                RootTreeViewItem.ContextMenu = CIRContextMenu;
            }

            SetCIRContextMenuFromRoot(RootTreeViewItem, CIRContextMenu);
        }

        //从根节点开始
        private void SetCIRContextMenuFromRoot(CIRTreeViewItem item, CIRContextMenu CIRContextMenu)
        {

            // Each descendant gets the menu only when its Tag type matches the menu type, for
            // example a flow node and a ResourceTreeCIRContextMenuFlow. Placeholder Grids are not
            // CIRTreeViewItems and are skipped, so nodes not yet loaded get the menu later from
            // the field.
            foreach (var temp in item.Items)
            {
                if (temp is CIRTreeViewItem)
                {
                    var tempItem = temp as CIRTreeViewItem;

                    if (tempItem.Tag is CData_Flow && CIRContextMenu is ResourceTreeCIRContextMenuFlow)
                    {
                        tempItem.ContextMenu = CIRContextMenu;
                    }
                    else if (tempItem.Tag is CData_Modul && CIRContextMenu is ResourceTreeCIRContextMenuModul)
                    {
                        tempItem.ContextMenu = CIRContextMenu;
                    }
                    else if (tempItem.Tag is CData_App && CIRContextMenu is ResourceTreeCIRContextMenuApp)
                    {
                        tempItem.ContextMenu = CIRContextMenu;
                    }

                    // foreach循环中，新建树形菜单并展开后，展开的节点存在则继续向树形菜单里添加右键菜单
                    SetCIRContextMenuFromRoot(tempItem, CIRContextMenu);
                }
            }
        }

        /// <summary>
        /// Returns null without adding anything when the data is none of the four handled types.
        /// </summary>
        private CIRTreeViewItem AddOneNode(CIRTreeViewItem parentnode, object data)
        {
            //定义新建节点
            CIRTreeViewItem node;

            // 根据传入数据类型的不同，创建不同的节点
            if (data is CIRData.CIRData)
            {
                CIRData.CIRData cir = data as CIRData.CIRData;
                node = new CIRTreeViewItem(SImageManager.ImageManager.CommonICON(ECommonICON.BMResourceNodeCIR).Source,
                                           cir.CIRName);
                // The placeholder Grid gives the node an expander before its children exist;
                // item_Expanded removes it on the first expansion.
                node.Items.Add(new Grid());
                node.ContextMenu = rootCIRContextMenu;
            }
            else if (data is CData_App)
            {
                CData_App app = data as CData_App;
                node = new CIRTreeViewItem(SImageManager.ImageManager.CommonICON(ECommonICON.BMResourceNodeApp).Source,
                                                  app.AppName);
                node.Items.Add(new Grid());
                node.ContextMenu = appCIRContextMenu;

                string toolString = app.AppName;
                if (!string.IsNullOrEmpty(app.AppBZ))
                {
                    toolString += "\r\n备注：" + app.AppBZ;
                }

                node.ToolTip = toolString;
            }
            else if (data is CData_Flow)
            {
                CData_Flow flow = data as CData_Flow;
                node = new CIRTreeViewItem(SImageManager.ImageManager.CommonICON(ECommonICON.BMResourceNodeFlow).Source,
                                                  flow.FlowName);
                node.Items.Add(new Grid());
                node.ContextMenu = flowCIRContextMenu;

                string toolString = flow.FlowName;
                if (!string.IsNullOrEmpty(flow.Desc ))
                {
                    toolString += "\r\n备注：" + flow.Desc ;
                }

                node.ToolTip = toolString;
                SetFlowState(flow, node);
                // Subscribed for every flow node created, which is why Refresh unsubscribes every
                // flow before rebuilding.
                flow.FlowChanged += flowNode_FlowChanged;
            }
            else if (data is CData_Modul)
            {
                CData_Modul modul = data as CData_Modul;
                node = new CIRTreeViewItem(SImageManager.ImageManager.CommonICON(ECommonICON.BMResourceNodeModule).Source,
                                           modul.ModulName);
                // Module nodes get no placeholder, because AddAllModulForFlow adds their child
                // modules straight away.
                node.ContextMenu = modulCIRContextMenu;

                string toolString = modul.ModulName;
                if (!string.IsNullOrEmpty(modul.Desc))
                {
                    toolString += "\r\n备注：" + modul.Desc;
                }
                node.ToolTip = toolString;
                node.MouseDoubleClick += node_MouseDoubleClick;
            }
            else
            {
                return null;
            }

            node.Tag = data;

            // A node with no parent becomes a top-level item and is selected, which lets
            // InitTree's expand and collapse calls act on it.
            if (parentnode == null)
            {
                tree.Items.Add(node);
                node.IsSelected = true;
            }
            else
            {
                parentnode.Items.Add(node);
            }

            node.Expanded += item_Expanded;
            node.MouseDown += item_MouseDown;
            return node;
        }

        private void InitExpand()
        {
            // Selects the first module node found in the tree list and calls ToSelectItem; if no
            // module node has been loaded, nothing is selected.
            foreach (TreeViewItem tempTreeItem in tree.TreeItemList)
            {
                if (tempTreeItem.Tag is CData_Modul)
                {
                    tempTreeItem.IsSelected = true;
                    ToSelectItem();
                    break;
                }
            }
        }

        private void flowNode_FlowChanged(object sender, System.EventArgs e)
        {
            EventFlowFieldValueChangeArgs eventArgs = e as EventFlowFieldValueChangeArgs;
            CData_Flow flow = sender as CData_Flow;

            // Only State changes update the node; changes to any other field are ignored.
            switch (eventArgs.FlowFieldID)
            {
                case EFlowFieldID.State:
                    // The lookup starts from the root each time, and a flow whose node is not in
                    // the tree is left alone.
                    var item = tree.FindItemFromRootByTag(flow);
                    if (item == null)
                    {
                        break;
                    }
                    SetFlowState(flow, item);
                    break;
            }
        }

        private void item_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // A right press on the header text selects the node, so the context menu that opens
            // acts on the node that was clicked. This relies on the header being a Grid whose
            // third child is that text block.
            if (sender is CIRTreeViewItem && e.Source is TextBlock)
            {
                TextBlock txb = e.Source as TextBlock;
                CIRTreeViewItem node = sender as CIRTreeViewItem;
                Grid grid = node.Header as Grid;
                TextBlock temp = grid.Children[2] as TextBlock;
                if (txb == temp && e.RightButton == MouseButtonState.Pressed)
                {
                    (sender as CIRTreeViewItem).IsSelected = true;
                }
            }
        }

        private void node_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Ancestor tree items also raise MouseDoubleClick for the same click, so comparing
            // with the selected item limits the action to one node.
            if (sender is CIRTreeViewItem && sender == tree.SelectedItem)
            {
                var item = sender as CIRTreeViewItem;
                if (item.Tag is CData_Modul)
                {
                    // If a graph page already shows this module, its MDI child is focused and
                    // nothing new opens; modules are compared by reference.
                    int num = Global.MainForm.MMdiManager.MMdiContainer.Children.Count;
                    for (int i = 0; i < num; i++)
                    {
                        if (Global.MainForm.MMdiManager.MMdiContainer.Children[i] as WPF.MDI.CIRMdiChild != null)
                        {
                            WPF.MDI.CIRMdiChild child = Global.MainForm.MMdiManager.MMdiContainer.Children[i] as
                                                        WPF.MDI.CIRMdiChild;
                            if (child.GetCurrPage() as UserControlGraphMoni != null)
                            {
                                UserControlGraphMoni page = child.GetCurrPage() as UserControlGraphMoni;
                                if (page.MModul == item.Tag)
                                {
                                    child.Focus();
                                    return;
                                }
                            }
                        }
                    }

                    // Otherwise a new graph page is opened through the command, with the wait
                    // state set before the call and cleared after it.
                    CIRApplication.SetWait(true);
                    Commands.CMDNewGraphMoni.Run();
                    CIRApplication.SetWait(false);
                }
            }
        }

        //展开
        private void item_Expanded(object sender, RoutedEventArgs e)
        {

            CIRTreeViewItem item = sender as CIRTreeViewItem;

            // The placeholder test makes loading happen only once. Later expansions, and Expanded
            // events bubbling up from descendants, find real children and leave them as they are.
            if ((item.Items.Count != 0) && (item.Items[0] is Grid))
            {
                item.Items.Clear();
            }

            if (item.Items.Count == 0)
            {
                object data = item.Tag;

                // Module nodes match none of these branches and gain no children here.
                if (data is CIRData.CIRData)
                {
                    List<CData_App> list = cirData.DataContainer_App.Open();
                    foreach (CData_App tempApp in list)
                    {
                        AddOneNode(item, tempApp);
                    }
                }
                else if (data is CData_App)
                {
                    List<CData_Flow> temp = (data as CData_App).DataContainer_Flow.Open();
                    if (temp == null)
                    {
                        return;
                    }
                    foreach (CData_Flow tempFlow in temp)
                    {
                        AddOneNode(item, tempFlow);
                    }
                }
                else if (data is CData_Flow)
                {
                    CData_Flow flow = data as CData_Flow;

                    // A closed module container is opened and the flow compiled before the root
                    // module is read from it.
                    if (flow.DataContainer_Modul.OptionState == EOptionState.ostClose)
                    {
                        flow.DataContainer_Modul.Open();
                        Global.CIRData.CIRCompile.CompileFlow(flow);
                    }
                    CData_Modul modul = flow.DataContainer_Modul.GetRootModul();
                    if (modul != null)
                    {
                        CIRTreeViewItem node = AddOneNode(item, modul);
                        AddAllModulForFlow(node, modul);

                        // Compiling the root module here, and each child module in
                        // AddAllModulForFlow, is what Refresh switches off.
                        if (mIsCompileOnExpand)
                        {
                            Global.CIRData.CIRCompile.CompileModulCodeToTree(modul);
                        }
                    }
                }
            }

        }

        /// <summary>
        /// For a root R whose children are A and B, with C under A, the order is A under R, then C
        /// under A, then B under R; R itself is added by the caller.
        /// </summary>
        private void AddAllModulForFlow(CIRTreeViewItem node, CData_Modul modul)
        {

            // Adds modules depth-first from the flow, compiling each module's code into the tree
            // as it is added (not while Refresh rebuilds the tree).
            List<CData_Modul> tempModulList = modul.Parent.GetChildsModul(modul);
            foreach (CData_Modul tempModul in tempModulList)
            {
                CIRTreeViewItem tempnode = AddOneNode(node, tempModul);
                if (mIsCompileOnExpand)
                {
                    Global.CIRData.CIRCompile.CompileModulCodeToTree(tempModul);
                }
                AddAllModulForFlow(tempnode, tempModul);
            }
        }


        private void InitTree()
        {
            //树形菜单
            tree = new CIRTreeView();
            // Each call replaces the whole tree control, so nodes from an earlier build are
            // dropped along with it.
            tree.BorderThickness = new Thickness(0f);
            Content = tree;
            AddOneNode(null, cirData);

            // The root was selected when it was added, so both calls act on the root. Expanding
            // raises Expanded, whose handler loads the children, and collapsing then folds the
            // tree back up.
            ExpandAll();
            CollapseAll();
            //加完数据后，展开
            InitExpand();
        }

        /// <summary>
        /// False while Refresh rebuilds the tree: compiling the modules again would replace the
        /// job objects that the open graph windows draw.
        /// </summary>
        private bool mIsCompileOnExpand = true;

        /// <summary>
        /// Rebuilds the tree from the project data, as the constructor builds it, without
        /// compiling the modules again.
        /// </summary>
        public void Refresh()
        {
            // Unsubscribing first keeps one handler per flow, since AddOneNode subscribes again
            // for every flow node it rebuilds.
            foreach (CData_Flow flow in cirData.GetAllCData_Flow())
            {
                flow.FlowChanged -= flowNode_FlowChanged;
            }
            // The flag is false only for the length of the rebuild, so later user expansions
            // compile as usual.
            mIsCompileOnExpand = false;
            InitTree();
            mIsCompileOnExpand = true;
        }

        #endregion

        #region 构造函数

        /// <summary>
        /// Leaves tree and cirData unset.
        /// </summary>
        public ResourceTreeContent()
        {
        }

        /// <summary>
        /// Throws when given no project data; otherwise builds the tree at once, with module
        /// compilation on.
        /// </summary>
        public ResourceTreeContent(CIRData.CIRData mCirData)
        {
            cirData = mCirData;
            if (cirData == null)
            {
                throw new System.Exception("工程列表为空!");
            }
            InitTree();
        }

        #endregion
    }

}
