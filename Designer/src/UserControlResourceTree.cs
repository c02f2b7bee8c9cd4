/*
 * Shows the CIR data model as a WPF tree: the root, its apps, their flows, each flow's variable
 * folder and module folder, and the modules inside. It keeps that tree in step with the model and
 * the server. CreateTreeNodeByData makes each node and AddOneNode attaches it, subscribes the data
 * object's events through AddEventDealHandle, and expands it so item_Expanded loads its children;
 * the constructor's single root insert therefore builds the tree down to the modules, and
 * InitExpand then narrows it to the first app and flow. Count-change events add or remove nodes,
 * while field-change events go to the server through numbered CommInfo/CIRAdapters message pairs
 * and are rolled back unless the reply is success. Job events run the module compile command and
 * refresh the open XML editor and property panel. Several public methods and handlers act on the
 * tree's current selection, so a node must be selected before they are called.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Designer
{
    using System.Windows.Media;
    using System.Windows.Controls;
    using System.Windows;
    using System.Windows.Input;
    using CIRPub;
    using WELVEMEX;
    using CIRResources;
    using CIRData;
    using ICSharpCode.TextEditor;
    using ICSharpCode.TextEditor.Document;
    using Thumbnail;
    using CIRComm;
    
    public class UserControlResourceTree : UserControl
    {
        #region 工作对象

        /// <summary>
        /// Context menus kept for nodes created later: CreateTreeNodeByData gives appContextMenu to
        /// app nodes, flowContextMenu to flows, VariableContextMenu to the variable folder,
        /// modulrootContextMenu to the module folder and modulContextMenu to modules.
        /// </summary>
        private ContextMenu appContextMenu;
        private ContextMenu flowContextMenu;
        private ContextMenu VariableContextMenu;
        private ContextMenu modulContextMenu;
        private ContextMenu modulrootContextMenu;

        #endregion
        #region Data

        /// <summary>
        /// Root data object from the constructor; it becomes the Tag of the top node, its
        /// DataContainer_App supplies the apps when that node expands, and Refresh rebuilds the
        /// whole tree from it.
        /// </summary>
        private CIRData cirData;
        #endregion

        #region Properties

        /// <summary>
        /// Created in InitTree and set as this control's Content; its TreeItemList, SelectedCIRItem
        /// and FindItemFromRootByTag are used to find nodes across the whole tree.
        /// </summary>
        private CIRTreeView tree;

        /// <summary>
        /// 获取资源树对象
        /// </summary>
        public CIRTreeView MTreeView
        {
            get { return tree; }
        }

        /// <summary>
        /// 查找资源树根节点
        /// </summary>
        public CIRTreeViewItem RootTreeViewItem
        {
            // The only top-level insert here is AddOneNode(null, cirData), so this is the node for
            // the CIRData root, or null while the tree has no items.
            get 
            {
                if (tree.Items.Count > 0)
                {
                    return tree.Items[0] as CIRTreeViewItem;
                }
                else
                {
                    return null;
                }
            }
        }
        /// <summary>
        /// 资源树当前选择的模块
        /// </summary>
        public CData_Modul SelectedModul
        {
            // Gives the selected node's data only when it is a CData_Modul; a selected app, flow
            // or folder yields null, the same as no selection.
            get
            {
                object obj;
                obj = SelectedItem;
                if (obj == null)
                {
                    return null;
                }

                if (obj is CData_Modul)
                {
                    return obj as CData_Modul;
                }

                return null;


            }
        }

        /// <summary>
        /// 资源树当前选择的数据
        /// </summary>
        public object SelectedItem
        {
            // Returns the data object kept in the selected node's Tag, not the node itself;
            // callers such as node_MouseDoubleClick cast it to the data type they need.
            get
            {
                TreeViewItem node;
                if (tree.SelectedItem is TreeViewItem)
                {
                    node = (TreeViewItem)tree.SelectedItem;
                    return node.Tag;
                }
                return null;
            }
        }
        #endregion

        #region 事件
        /// <summary>
        /// Each menu setter here stores the menu in its field, so nodes created later get it from
        /// CreateTreeNodeByData, and then walks the existing nodes through SetContextMenu. That
        /// walk assigns the menu only when its runtime class matches the node's data, e.g. a
        /// ContextMenuFlow goes to CData_Flow nodes; a plain ContextMenu is stored but put on no
        /// existing node.
        /// </summary>
        public ContextMenu MContextMenuApp
        {
            set
            {
                appContextMenu = value;
                SetContextMenu(value);
            }
        }
        public ContextMenu MComTextMenuVariable
        {
            set
            {
                VariableContextMenu = value;
                SetContextMenu(value);
            }
        }
        public ContextMenu MContextMenuFlow
        {
            set
            {
                flowContextMenu = value;
                SetContextMenu(value);
            }
        }
        public ContextMenu MContextMenuModul
        {
            set
            {
                modulContextMenu = value;
                SetContextMenu(value);
            }
        }

        public ContextMenu MContextMenuModulRoot
        {
            get { return modulrootContextMenu; }
            set
            {
                modulrootContextMenu = value;
                SetContextMenu(value);
            }
        }
        #endregion
        #region 方法
        /// <summary>
        /// Depth-first search for the node whose Tag is the given module, starting at the root when
        /// node is null. A match at one level ends the loop at that level, and the matching node is
        /// selected.
        /// </summary>
        public void ToCurrentModule(CData_Modul module, CIRTreeViewItem node = null)
        {
            CIRTreeViewItem rootNode;
            if (node == null)
            {
                rootNode = RootTreeViewItem;
            }
            else
            {
                rootNode = node;
            }

            foreach (CIRTreeViewItem item in rootNode.Items)
            {
                if (item.Tag == module)
                {
                    item.IsSelected = true;
                    break;
                }
                // Recurses into every sibling that did not match, so a module deep in the tree is
                // found through its app, flow and module folder nodes.
                ToCurrentModule(module, item);
            }
            // Runs after the search at every recursion level, expanding the ancestors of whatever
            // is selected so the found module becomes visible.
            ToSelectItem();
        }
        public void Refresh()
        {
            // Rebuilds the tree from the data model the way the constructor does. The old nodes'
            // data handlers are removed first, so the new nodes do not subscribe them twice.
            foreach (CIRTreeViewItem item in tree.TreeItemList)
            {
                DelEventDealHandle(item.Tag);
            }
            tree.Items.Clear();
            AddOneNode(null, cirData);
            // InitExpand repeats the constructor's first layout, so after a refresh the selection
            // moves to the first module of the first flow rather than staying on the node selected
            // before.
            InitExpand();
            // New flow nodes are drawn checked in; mark the checked-out ones as SetFlowCheckOut does.
            foreach (CIRTreeViewItem item in tree.TreeItemList)
            {
                if (item.Tag is CData_Flow && (item.Tag as CData_Flow).IsCheckOut)
                {
                    item.ICONSource = SImageManager.ImageManager.CommonICON(ECommonICON.BMResourceNodeFlowCheckOut).Source;
                    item.MTextBlock.FontWeight = FontWeights.Bold;
                }
            }
        }
        /// <summary>
        /// 选择树节点
        /// 自动展开父节点
        /// </summary>
        public void ToSelectItem()
        {
            // Works only when the selection is a CIRTreeViewItem; the walk starts at its parent,
            // so the selected node's own expansion is left as it is.
            CIRTreeViewItem CParent=null;
            if (tree.SelectedItem != null && tree.SelectedItem is CIRTreeViewItem)
            {
                CParent = ((tree.SelectedItem as CIRTreeViewItem).Parent) as CIRTreeViewItem;
            }
            else
            {
                return;
            }
            // Climbs through ancestor nodes and expands each collapsed one; it stops at the top
            // node, whose Parent is the tree view and not a CIRTreeViewItem.
            while (CParent != null)
            {
                if (!CParent.IsExpanded)
                {
                    CParent.IsExpanded = true;
                }
                CParent = CParent.Parent as CIRTreeViewItem;
            }
        }
        /// <summary>
        /// 资源树展开全部
        /// </summary>
        public void ExpandAll()
        {
            // Acts only on the selected node's subtree, not the whole tree, and does nothing
            // without a selection; ExpandSubtree is the WPF TreeViewItem method that expands all
            // its descendants.
            CIRTreeViewItem currItem;
            currItem = tree.SelectedItem as CIRTreeViewItem;
            if (currItem == null)
            {
                return;
            }
            currItem.ExpandSubtree();
        }

        /// <summary>
        /// 资源树折叠全部
        /// </summary>
        public void CollapseAll()
        {
            // Like ExpandAll, it is limited to the selected node's subtree and returns when
            // nothing is selected.
            CIRTreeViewItem currItem;
            currItem = tree.SelectedItem as CIRTreeViewItem;
            if (currItem == null)
            {
                return;
            }
           CollapseItem(currItem);
        }
        /// <summary>
        /// Collapses the node and then every CIRTreeViewItem under it recursively; non-node
        /// children such as the placeholder Grid are skipped by the as-cast check.
        /// </summary>
        private void CollapseItem(CIRTreeViewItem currItem)
        {
            currItem.IsExpanded = false;
            foreach (object item in currItem.Items)
            {
                CIRTreeViewItem treeviewitem = item as CIRTreeViewItem;
                if (treeviewitem != null)
                {
                    treeviewitem.IsExpanded = false;
                    CollapseItem(treeviewitem);
                }
            }
        }

        public void SearchItem(string searchText)
        {
            // Case-insensitive substring match of the trimmed search text against every node's
            // Title, in TreeItemList order; the titles themselves are not trimmed.
            List<CIRTreeViewItem> itemlist = tree.TreeItemList.FindAll(c => c.Title.ToUpper().Contains(searchText.ToUpper().Trim()));
            if (itemlist == null || itemlist.Count == 0)
            {
                return;
            }
            //当前选择的item的下标
            int pos = itemlist.FindIndex(c => c == tree.SelectedItem);
            // Steps cyclically through the matches. With matches [A, B, C] and B selected, pos is
            // 1 and C is chosen; with C selected, pos is 2, Count equals 3, so the search wraps to
            // A and shows a message. If the selection is not a match, pos is -1 and the first
            // match is chosen.
            if (itemlist.Count == pos + 1)
            {
                itemlist[0].IsSelected = true;
                CIRMessageBox.ShowInfo("查询达到搜索起始点！");
            }
            else
            {
                itemlist[pos + 1].IsSelected = true;
            }
            tree.ToSelectedItem();
        }

        /// <summary>
        /// 设置资源树当前选择流程的签入状态
        /// </summary>
        public void SetFlowCheckIn()
        {
            // Restores the checked-in look, the normal flow icon and normal font weight, on the
            // selected node, only when that node holds a CData_Flow.
            if (tree.SelectedCIRItem.Tag is CData_Flow)
            {
                tree.SelectedCIRItem.ICONSource = SImageManager.ImageManager.CommonICON(ECommonICON.BMResourceNodeFlow).Source;
                tree.SelectedCIRItem.MTextBlock.FontWeight = FontWeights.Normal;
            }
        }

        /// <summary>
        /// 设置资源树指定流程的签入状态
        /// </summary>
        public void SetFlowCheckIn(CData_Flow flow)
        {
            // Same as the overload above but locates the flow's node by Tag from the root; a flow
            // not shown in the tree is ignored.
            CIRTreeViewItem item = tree.FindItemFromRootByTag(flow);
            if (item == null)
            {
                return;
            }
            item.ICONSource = SImageManager.ImageManager.CommonICON(ECommonICON.BMResourceNodeFlow).Source;
            item.MTextBlock.FontWeight = FontWeights.Normal;
        }

        /// <summary>
        /// 设置资源树当前选择流程的签出状态
        /// </summary>
        public void SetFlowCheckOut()
        {
            // The checked-out look is the check-out icon plus bold text; Refresh applies the same
            // look to every flow whose IsCheckOut is set.
            if (tree.SelectedCIRItem.Tag is CData_Flow)
            {
                tree.SelectedCIRItem.ICONSource = SImageManager.ImageManager.CommonICON(ECommonICON.BMResourceNodeFlowCheckOut).Source;
                tree.SelectedCIRItem.MTextBlock.FontWeight = FontWeights.Bold;
            }
        }
        #endregion
        #region 数据变化处理
        /// <summary>
        /// 删除父容器事件处理逻辑
        /// </summary>
        /// <param name="data">删除的数据对象</param>
        private void DelEventDealHandle(object data)
        {
            // Undoes AddEventDealHandle for the same data object.
            if (data is CData_Modul)
            {
                CData_Modul module = data as CData_Modul;
                // These removals name the same handler methods on this instance that
                // AddEventDealHandle subscribed, so the equal delegates are the ones taken off.
                module.DataContainer_Job.SelectedChange -= new EventHandler(DataContainer_Job_SelectedChange);
                module.DataContainer_Job.RelationChanged -= new EventHandler(DataContainer_Job_RelationChanged);
                module.DataContainer_Job.JobChanged -= new EventHandler(DataContainer_Job_JobChanged);
                module.ModulChanged -= new EventHandler(mydata_ModulChanged);
            }
            else if (data is CDataContainer_Modul)
            {
                (data as CDataContainer_Modul).ModulCountChanged -= new EventHandler(mydata_ModulCountChanged);
            }
            else if (data is CData_App)
            {
                CData_App dataApp = data as CData_App;
                if (dataApp.DataContainer_Flow != null)
                {
                    dataApp.DataContainer_Flow.FlowCountChanged -= new EventHandler(DataContainer_Flow_FlowCountChanged);
                }
            }
            else if (data is CData_Flow)
            {
                (data as CData_Flow).FlowChanged -= new EventHandler(mydata_FlowChanged);
            }
        }
        /// <summary>
        /// 添加父容器事件处理逻辑
        /// </summary>
        /// <param name="data">添加的数据对象</param>
        private void AddEventDealHandle(object data)
        {

            // Subscribes this control to the events of one data object by type: a module's job
            // container and field changes, a module folder's count changes, an app's flow count
            // changes and a flow's field changes. AddOneNode and InsertOneNode call it once for
            // each node they create.
            if (data is CData_Modul)
            {
                CData_Modul module = data as CData_Modul;
                module.DataContainer_Job.SelectedChange += new EventHandler(DataContainer_Job_SelectedChange);
                module.DataContainer_Job.RelationChanged += new EventHandler(DataContainer_Job_RelationChanged);
                module.DataContainer_Job.JobChanged += new EventHandler(DataContainer_Job_JobChanged);
                module.ModulChanged += new EventHandler(mydata_ModulChanged);
            }
            else  if (data is  CDataContainer_Modul)
            {
                CDataContainer_Modul dataModulContainer = data as CDataContainer_Modul;
                dataModulContainer.ModulCountChanged += new EventHandler(mydata_ModulCountChanged);
            }
            else if (data is CData_App)
            {
                CData_App dataApp = data as CData_App;
                if (dataApp.DataContainer_Flow != null)
                {
                    // An app without a flow container gets no subscription, so flow additions and
                    // removals under it do not reach this tree.
                    dataApp.DataContainer_Flow.FlowCountChanged += new EventHandler(DataContainer_Flow_FlowCountChanged);
                }
            }
            else if (data is CData_Flow)
            {
                CData_Flow dataFlow = data as CData_Flow;
                if (dataFlow != null)
                {
                    dataFlow.FlowChanged += new EventHandler(mydata_FlowChanged);
                }
            }
        }
        /// <summary>
        /// 流程个数改变事件处理
        /// </summary>
        private void DataContainer_Flow_FlowCountChanged(object sender, EventArgs e)
        {
            // Only events raised by a flow container are handled. On Add the new flow is placed
            // under its app node; for any other change type the selected node is removed, so a
            // flow removal is expected to target the current selection.
            if (sender is CDataContainer_Flow)
            {
                CIRTreeViewItem selectedItem = tree.SelectedItem as CIRTreeViewItem;
                EventFlowCountChangedArgs evnetFlowCount = e as EventFlowCountChangedArgs;

                if (evnetFlowCount.FlowChangeType == EFlowChangeType.Add)
                {
                    // The app is looked up by the new flow's AppName in Global.CIRData and its
                    // node is found by Tag; an app missing from the tree produces an error message
                    // and no node.
                    CData_App dataApp = Global.CIRData.GetDataObject_App(evnetFlowCount.ChangeFlow.AppName);
                    CIRTreeViewItem itemApp = tree.FindItemFromRootByTag(dataApp);
                    if (itemApp == null)
                    {
                        CIRMessageBox.ShowError("资源树未能找到工程对象:" + evnetFlowCount.ChangeFlow.AppName);
                        return;
                    }
                    // The new node is selected before SetFlowCheckOut is called, because that
                    // method marks the selection; a newly added flow is therefore shown checked
                    // out.
                    CIRTreeViewItem newItem = AddOneNode(itemApp, evnetFlowCount.ChangeFlow);
                    newItem.IsSelected = true;
                    SetFlowCheckOut();
                    newItem.IsExpanded = true;
                }
                else if (selectedItem.Tag is CData_Flow)
                {
                    // The removal is from the selected node's parent, whatever flow the event
                    // carried; a selection that is not a flow produces the error below instead.
                    CIRTreeViewItem parentItem = selectedItem.Parent as CIRTreeViewItem;
                    parentItem.Items.Remove(selectedItem);
                }
                else
                {
                    CIRMessageBox.ShowError("系统获取资源树当前选择项异常");
                }
            }
        }
        /// <summary>
        /// 模块个数改变事件处理
        /// </summary>
        private void mydata_ModulCountChanged(object sender, EventArgs e)
        {
            // The selection is read before any change so it can be compared with the removed
            // module; on Add the module's node goes under its flow's module folder node.
            CIRTreeViewItem selectedItem = tree.SelectedItem as CIRTreeViewItem;
            if (e is EventModulCountChangedArgs)
            {
                EventModulCountChangedArgs eventmodulcount = e as EventModulCountChangedArgs;
                if (eventmodulcount.ModulChangeType == EModulChangeType.Add)
                {
                    // The flow is found by the module's AppName and FlowName, and its
                    // DataContainer_Modul is the Tag of the module folder node that receives the
                    // new module.
                    CData_Flow flowobject = Global.CIRData.GetDataObject_Flow(eventmodulcount.ChangeModul.AppName, eventmodulcount.ChangeModul.FlowName);
                    CIRTreeViewItem itemModuls = tree.FindItemFromRootByTag(flowobject.DataContainer_Modul);
                    if (itemModuls == null)
                    {
                        CIRMessageBox.ShowError("资源树未能找到相应流程模块文件夹对象:" + eventmodulcount.ChangeModul.FlowName);
                        return;
                    }
                    // The new module is selected and its ancestors are expanded before the module
                    // XML editor is opened for it.
                    CIRTreeViewItem newItem = AddOneNode(itemModuls, eventmodulcount.ChangeModul);
                    newItem.IsSelected = true;
                    ToSelectItem();
                    Global.MainForm.MAvalonDockCtl.ShowModulDesignerXMLEditor(eventmodulcount.ChangeModul);
                }
                else if (selectedItem != null && selectedItem.Tag == eventmodulcount.ChangeModul)
                {
                    // A removal only removes a node when the selected node holds exactly the
                    // removed module; otherwise the tree is left unchanged.
                    CIRTreeViewItem parentItem = selectedItem.Parent as CIRTreeViewItem;
                    parentItem.Items.Remove(selectedItem);
                }
            }
        }

        /// <summary>
        /// 发送信息到服务器的函数
        /// </summary>
        /// <param name="saveobject">需要保存的数据</param>
        /// <param name="newname">改变后的新名称</param>
        /// <param name="oldname">改变前的名称</param>
        /// <param name="changetype">修改类型</param>
        /// <param name="moditype">修改内容</param>
        private bool SaveFlowAndModulInf01(object saveobject, string newname, string oldname, EChangType changetype, EModiType moditype)
        {
            // Fills the shared message 2701 fields and runs adapter 2701. A flow sends its XML
            // from ParFlowFile.ConvertToXML, a module sends its OldXMLString; any other object
            // sends only the names and change types. Returns false after an error message when the
            // reply code is failed.
            CommInfo.mSendInfo2701.changetype = changetype;
            CommInfo.mSendInfo2701.modifytype = moditype;
            CommInfo.mSendInfo2701.newname = newname;
            CommInfo.mSendInfo2701.oldname = oldname;
            if (saveobject is CData_Flow)
            {
                CData_Flow saveflow = saveobject as CData_Flow;
                CommInfo.mSendInfo2701.appname = saveflow.AppName;
                CommInfo.mSendInfo2701.flowname = saveflow.FlowName;
                CommInfo.mSendInfo2701.xmlinfo = Global.CIRData.ParFlowFile.ConvertToXML(saveflow);
            }
            else if (saveobject is CData_Modul)
            {
                CData_Modul savemodul=saveobject as CData_Modul;
                CommInfo.mSendInfo2701.appname = savemodul.AppName;
                CommInfo.mSendInfo2701.flowname = savemodul.FlowName;
                CommInfo.mSendInfo2701.xmlinfo = savemodul.OldXMLString;
            }
            //运行适配器2701，即调服务器的修改模块或流程函数
            CIRAdapters.MAdapter2701.Run();
            if (CommInfo.mRecvInfo2701.XYM == ERetCode.failed)
            {
                CIRMessageBox.ShowError("更新失败!");
                return false;
            }
            return true;
        }

        private void ModiDocunentTootipAndTitle1()
        {
            // Walks the open documents and resets the title and tooltip of each module designer
            // and variable editor; other document kinds are left unchanged.
            ItemCollection itemcollection = Global.MainForm.DocumentHost.Items;
            foreach (object item in itemcollection)
            {
                if (item is DocumentContentModulDesigner)
                {
                    (item as DocumentContentModulDesigner).SetTitleAndTooltip();
                }
                else if (item is DocumentContentEditVariable)
                {
                    (item as DocumentContentEditVariable).SetTitleAndTooltip();
                }
            }
        }
        private void ModiUIForModulChange(CData_Modul modulobject)
        {
            { //修改树的标签和工具提示
                // The tree label and tooltip are updated only when the selected node holds this
                // module, so a module changed while another node is selected keeps its old label
                // until Refresh.
                if (tree.SelectedItem is CIRTreeViewItem)
                {
                    CIRTreeViewItem SelectedItem = tree.SelectedItem as CIRTreeViewItem;
                    if (SelectedItem.Tag == modulobject)
                    {
                        // Tooltip is the name, followed by a new line and the remark only when
                        // Desc is not empty; CreateTreeNodeByData builds node tooltips the same
                        // way.
                        string tooltip = modulobject.ModulName;
                        if (!string.IsNullOrEmpty(modulobject.Desc))
                        {
                            tooltip = tooltip + "\r\n备注：" + modulobject.Desc;
                        }
                        SelectedItem.Title = modulobject.ModulName;
                        SelectedItem.ToolTip = tooltip;
                    }
                }
            }
            // Refreshed for every module change, including rolled-back ones, so the property panel
            // shows the value that remains in the model.
            Global.MainForm.MAvalonDockCtl.MDockableContentProperty.Refresh(); //修改属性框属性值

            { //修改大部分DocunmentContent对象的标签名称
                ItemCollection itemcollection = Global.MainForm.DocumentHost.Items;
                foreach (object item in itemcollection)
                {
                    // Module designers also rebuild their navigation menu, which the flow version
                    // below does not do.
                    if (item is DocumentContentModulDesigner)
                    {
                        (item as DocumentContentModulDesigner).SetTitleAndTooltip();
                        (item as DocumentContentModulDesigner).ModulDesigner.RefreshMenuNavigation();
                    }
                    else if (item is DocumentContentEditVariable)
                    {
                        (item as DocumentContentEditVariable).SetTitleAndTooltip();
                    }
                }
            }
        }
        private void ModiUIForFlowhange(CData_Flow flowobject)
        {
            { //修改树的标签和工具提示
                // Same selected-node check as the module version: only the selected node's title
                // and tooltip follow the flow's new FlowName and Desc.
                if (tree.SelectedItem is CIRTreeViewItem)
                {
                    CIRTreeViewItem SelectedItem = tree.SelectedItem as CIRTreeViewItem;
                    if (SelectedItem.Tag == flowobject)
                    {
                        string tooltip = flowobject.FlowName;
                        if (!string.IsNullOrEmpty(flowobject.Desc))
                        {
                            tooltip = tooltip + "\r\n备注：" + flowobject.Desc;
                        }
                        SelectedItem.Title = flowobject.FlowName;
                        SelectedItem.ToolTip = tooltip;
                    }
                }
            }
            Global.MainForm.MAvalonDockCtl.MDockableContentProperty.Refresh(); //修改属性框属性值

            {   //修改大部分DocunmentContent对象的标签名称
                ItemCollection itemcollection = Global.MainForm.DocumentHost.Items;
                foreach (object item in itemcollection)
                {
                    if (item is DocumentContentModulDesigner)
                    {
                        (item as DocumentContentModulDesigner).SetTitleAndTooltip();
                    }
                    else if (item is DocumentContentEditVariable)
                    {
                        (item as DocumentContentEditVariable).SetTitleAndTooltip();
                    }
                }
            }
        }

        /// <summary>
        /// 模块属性改变事件处理逻辑
        /// </summary>
        private void mydata_ModulChanged(object sender, EventArgs e)
        {
            // Handles module field changes only when both the sender and the arguments have the
            // expected types. A change to XMLString recompiles the module code without any server
            // call; a name or remark change is sent to the server and rolled back if the reply is
            // not success.
            if (sender is CData_Modul && e is EventModulFieldValueChangeArgs)
            {
                EventModulFieldValueChangeArgs eventvalue = e as EventModulFieldValueChangeArgs;
                CData_Modul modulobject = sender as CData_Modul;
                if (eventvalue.ModulFieldID == EModulFieldID.XMLString) //模块主体变化了
                {
                    Global.CIRData.CIRCompile.CompileModul_Code(modulobject);
                }
                else
                {
                    // OKSave starts false, so a field other than ModulName or Desc is neither sent
                    // nor restored; it only leads to the UI refresh at the end.
                    bool OKSave = false;
                    string oldmodulvalue = "";
                    string newmodulvalue = "";
                    if (eventvalue.ModulFieldID == EModulFieldID.ModulName)
                    {
                        oldmodulvalue = eventvalue.OldValue;
                        newmodulvalue = eventvalue.NewValue;
                        CommInfo.mSendInfo2722.clear();
                        CommInfo.mSendInfo2722.uniqueid = Global.UniqueID;
                        // The fourth Parent above the module supplies the server node and app
                        // fields and the second supplies the flow fields, so the module must sit
                        // in the usual app, flow and module folder chain.
                        CommInfo.mSendInfo2722.svrid = modulobject.Parent.Parent.Parent.Parent.CtlNode.CtlID;
                        CommInfo.mSendInfo2722.svrname = modulobject.Parent.Parent.Parent.Parent.CtlNode.Name;
                        CommInfo.mSendInfo2722.appid = modulobject.Parent.Parent.Parent.Parent.AppID;
                        CommInfo.mSendInfo2722.appname = modulobject.Parent.Parent.Parent.Parent.AppName;
                        CommInfo.mSendInfo2722.flowid = modulobject.Parent.Parent.FlowID;
                        CommInfo.mSendInfo2722.flowname = modulobject.Parent.Parent.FlowName;
                        CommInfo.mSendInfo2722.newmodulname = newmodulvalue;
                        CommInfo.mSendInfo2722.oldmodulname = oldmodulvalue;
                        // Message 2722 carries both names so the server can rename; on failure no
                        // message is shown here, unlike the remark path below.
                        CIRAdapters.MAdapter2722.Run();
                        if (CommInfo.mRecvInfo2722.XYM == ERetCode.success)
                        {
                            OKSave = true;
                        }
                        else
                        {
                            OKSave = false;
                        }
                    }
                    else if (eventvalue.ModulFieldID == EModulFieldID.Desc)
                    {

                        oldmodulvalue = eventvalue.OldValue;
                        newmodulvalue = eventvalue.NewValue;
                        // Message 2723 carries the module's current name together with the new
                        // remark.
                        CommInfo.mSendInfo2723.clear();
                        CommInfo.mSendInfo2723.uniqueid = Global.UniqueID;
                        CommInfo.mSendInfo2723.svrid = modulobject.Parent.Parent.Parent.Parent.CtlNode.CtlID;
                        CommInfo.mSendInfo2723.svrname = modulobject.Parent.Parent.Parent.Parent.CtlNode.Name;
                        CommInfo.mSendInfo2723.appid = modulobject.Parent.Parent.Parent.Parent.AppID;
                        CommInfo.mSendInfo2723.appname = modulobject.Parent.Parent.Parent.Parent.AppName;
                        CommInfo.mSendInfo2723.flowid = modulobject.Parent.Parent.FlowID;
                        CommInfo.mSendInfo2723.flowname = modulobject.Parent.Parent.FlowName;
                        CommInfo.mSendInfo2723.modulname = modulobject.ModulName;
                        CommInfo.mSendInfo2723.moduldesc = newmodulvalue;
                        CIRAdapters.MAdapter2723.Run();
                        if (CommInfo.mRecvInfo2723.XYM == ERetCode.success)
                        {
                            OKSave = true;
                        }
                        else
                        {
                            OKSave = false;
                            CIRMessageBox.ShowError("修改失败\r\n原因:" + CommInfo.mRecvInfo2723.retmsg);
                        }
                    }

                    // On a failed save the model field is set back to the old value taken from the
                    // event arguments.
                    if (OKSave == false)
                    {
                        if (eventvalue.ModulFieldID == EModulFieldID.ModulName)
                        {
                            // IsModulChangeEventActive is cleared before the old value is written
                            // and set again right after, for both the name and the remark.
                            modulobject.IsModulChangeEventActive = false;
                            modulobject.ModulName = oldmodulvalue;
                            modulobject.IsModulChangeEventActive = true;
                        }
                        else if (eventvalue.ModulFieldID == EModulFieldID.Desc)
                        {
                            modulobject.IsModulChangeEventActive = false;
                            modulobject.Desc = oldmodulvalue;
                            modulobject.IsModulChangeEventActive = true;
                        }
                    }

                }
                // Runs on every typed module change, including XMLString changes and rolled-back
                // edits, so the tree, property panel and document titles match the model
                // afterwards.
                ModiUIForModulChange(modulobject);
            }


        }
        /// <summary>
        /// 流程属性改变事件处理逻辑
        /// </summary>
        private void mydata_FlowChanged(object sender, EventArgs e)
        {
            // Handles flow field changes. A rename uses message 2712; any other field uses message
            // 2713, which sends a full snapshot of the flow's current settings. A failed reply
            // restores the changed field.
            if (sender is CData_Flow && e is EventFlowFieldValueChangeArgs)
            {
                EventFlowFieldValueChangeArgs eventvalue = e as EventFlowFieldValueChangeArgs;
                CData_Flow flowobject = sender as CData_Flow;
                bool OKSave = false;
                // The old and new values are read as strings; for StartModul they come out null
                // here, and the rollback below reads OldValue again as a module.
                string oldmodulvalue = eventvalue.OldValue as string;
                string newmodulvalue = eventvalue.NewValue as string;
                if (eventvalue.FlowFieldID == EFlowFieldID.FlowName)
                {
                    CommInfo.mSendInfo2712.clear();
                    CommInfo.mSendInfo2712.uniqueid = Global.UniqueID;
                    // Flow.Parent.Parent supplies the server node and app fields, so the flow must
                    // be held by its app's flow container.
                    CommInfo.mSendInfo2712.svrid = flowobject.Parent.Parent.CtlNode.CtlID;
                    CommInfo.mSendInfo2712.svrname = flowobject.Parent.Parent.CtlNode.Name;
                    CommInfo.mSendInfo2712.flowid = flowobject.FlowID;
                    CommInfo.mSendInfo2712.appid = flowobject.Parent.Parent.AppID;
                    CommInfo.mSendInfo2712.appname = flowobject.Parent.Parent.AppName;
                    CommInfo.mSendInfo2712.newflowname = newmodulvalue;
                    CommInfo.mSendInfo2712.oldflowname = oldmodulvalue;
                    CIRAdapters.MAdapter2712.Run();
                    if (CommInfo.mRecvInfo2712.XYM == ERetCode.success)
                    {
                        OKSave = true;
                    }
                    else
                    {
                        CIRMessageBox.ShowError("修改失败\r\n原因:" + CommInfo.mRecvInfo2712.retmsg);
                        OKSave = false;
                    }
                }
                else
                {
                    // Sends the flow's current name, remark, MaxJob, start module, working-date
                    // parameter name and sub-flow flag together, whichever of them changed.
                    CommInfo.mSendInfo2713.clear();
                    CommInfo.mSendInfo2713.uniqueid = Global.UniqueID;
                    CommInfo.mSendInfo2713.svrid = flowobject.Parent.Parent.CtlNode.CtlID;
                    CommInfo.mSendInfo2713.svrname = flowobject.Parent.Parent.CtlNode.Name;
                    CommInfo.mSendInfo2713.appid = flowobject.Parent.Parent.AppID;
                    CommInfo.mSendInfo2713.appname = flowobject.Parent.Parent.AppName;
                    CommInfo.mSendInfo2713.flowid = flowobject.FlowID;
                    CommInfo.mSendInfo2713.flowname = flowobject.FlowName;
                    CommInfo.mSendInfo2713.flowdesc = flowobject.Desc;
                    CommInfo.mSendInfo2713.maxjob = flowobject.MaxJob;
                    CommInfo.mSendInfo2713.startmodulname = flowobject.StartModul.ModulName;
                    // DateType is an index into DateParaList, and the name at that index is sent.
                    CommInfo.mSendInfo2713.workdataparaname = flowobject.DateParaList[flowobject.DateType];
                    if (flowobject.IsSubFlow)
                    {
                        CommInfo.mSendInfo2713.issubflow = 1;
                    }
                    else
                    {
                        CommInfo.mSendInfo2713.issubflow = 0;
                    }
                    CIRAdapters.MAdapter2713.Run();
                    if (CommInfo.mRecvInfo2713.XYM == ERetCode.success)
                    {
                        OKSave = true;
                    }
                    else
                    {
                        OKSave = false;
                    }
                }
                // Restores only FlowName, Desc, DateType or StartModul from the old value; other
                // fields such as MaxJob keep the new value. IsFlowChangeEventActive is cleared
                // around the restore.
                if (OKSave == false)
                {
                    flowobject.IsFlowChangeEventActive = false;
                    if (eventvalue.FlowFieldID == EFlowFieldID.FlowName)
                    {
                        flowobject.FlowName = eventvalue.OldValue as string;
                    }
                    else if (eventvalue.FlowFieldID == EFlowFieldID.Desc)
                    {
                        flowobject.Desc = eventvalue.OldValue as string;
                    }
                    else if (eventvalue.FlowFieldID == EFlowFieldID.DateType)
                    {
                        // DateType is stored as an index, so the old parameter name is looked up
                        // in DateParaList. With list [X, Y] and old value Y, DateType becomes 1;
                        // if the name is not in the list, DateType keeps its new value, and with
                        // duplicate names the last match wins.
                        string datavalue = eventvalue.OldValue as string;
                        for (int i = 0; i < flowobject.DateParaList.Count; i++)
                        {
                            if (flowobject.DateParaList[i] == datavalue)
                            {
                                flowobject.DateType = i;
                            }
                        }
                    }
                    else if (eventvalue.FlowFieldID == EFlowFieldID.StartModul)
                    {
                        flowobject.StartModul = eventvalue.OldValue as CData_Modul;
                    }
                    flowobject.IsFlowChangeEventActive = true;
                }
                // Refresh runs whether the save succeeded or was rolled back.
                ModiUIForFlowhange(flowobject);
            }
        }
        /// <summary>
        /// 语句逻辑关系改变事件处理
        /// </summary>
        private void DataContainer_Job_RelationChanged(object sender, EventArgs e)
        {
            if (sender is CDataContainer_Job)
            {
                CDataContainer_Job datacontainerJob = sender as CDataContainer_Job;
                // The compile command runs first; the open editor is then given the module's
                // XMLString as it stands afterwards. The editor is updated only when the active
                // document is the designer for this job container's module.
                Commands.CMDCompileModulTreeToCode.Run();
                DocumentContentModulDesigner activeDocument01 = Global.MainForm.dockManager.ActiveDocument as DocumentContentModulDesigner;
                if (activeDocument01 != null && activeDocument01.MDataModul == datacontainerJob.Parent)//刷新模块XML编辑器的内容
                {
                    activeDocument01.ModulDesigner.XMLEditor.MEditor.Text = datacontainerJob.Parent.XMLString;
                }
            }
        }

        /// <summary>
        /// 当数据改变JOB数据事件处理逻辑
        /// </summary>
        private void DataContainer_Job_JobChanged(object sender, EventArgs e)
        {
            // Handles a change to one job: job.Parent is its job container and job.Parent.Parent
            // is the module. The same compile and editor update as RelationChanged runs first,
            // then the property panel.
            if (sender is CData_Job)
            {
                CData_Job data_Job = sender as CData_Job;
                Commands.CMDCompileModulTreeToCode.Run();
                DocumentContentModulDesigner activeDocument01 = Global.MainForm.dockManager.ActiveDocument as DocumentContentModulDesigner;
                if (activeDocument01 != null && activeDocument01.MDataModul == data_Job.Parent.Parent)//刷新模块XML编辑器的内容
                {
                    activeDocument01.ModulDesigner.XMLEditor.MEditor.Text = data_Job.Parent.Parent.XMLString;
                }

                // The property panel is refreshed only when it currently shows this job, either in
                // the job property form or the include property form.
                UserControl obj = Global.MainForm.MAvalonDockCtl.MDockableContentProperty.CurrPropertyFormt;
                if (obj is UserControlJobProperty) //如果属性窗口正在用来显示JOB的属性，则直接刷新它
                {
                    UserControlJobProperty formjob = obj as UserControlJobProperty;
                    if (Global.MainForm.MAvalonDockCtl.MDockableContentProperty.SelectedObject == data_Job)
                    {
                        formjob.Refresh();
                    }
                }else if(obj is UserControlIncludeProperty ) //如果属性窗口正在用来显示JOB的属性，则直接刷新它
                {
                    UserControlIncludeProperty formincl = obj as UserControlIncludeProperty;
                    if (Global.MainForm.MAvalonDockCtl.MDockableContentProperty.SelectedObject == data_Job)
                    {
                        formincl.Refresh();
                    }
                }
            }
        }
        /// <summary>
        /// 当CDataContainer_Job选择的JOB改变事件
        /// </summary>
        private void DataContainer_Job_SelectedChange(object sender, EventArgs e)
        {
            // Makes the property panel show the job now selected in the module's job container.
            if (sender is CDataContainer_Job)
            {
                CDataContainer_Job m_datacontainer = sender as CDataContainer_Job;
                //更新属性窗口的数据
                Global.MainForm.MAvalonDockCtl.MDockableContentProperty.SelectedObject = m_datacontainer.SelectedJob;
            }
        }

        /// <summary>
        /// 设置选中树节点的右键菜单
        /// </summary>
        private void SetContextMenu(ContextMenu contextmenu)
        {
            // Starts from the top node's children, so the top CIRData node never receives a menu
            // from these setters.
            SetContextMenuFromRoot(this.RootTreeViewItem, contextmenu);
        }

        private void SetContextMenuFromRoot(CIRTreeViewItem item, ContextMenu contextmenu)
        {
            foreach (object nitem in item.Items)
            {
                if (nitem is CIRTreeViewItem)
                {
                    CIRTreeViewItem treeItem = nitem as CIRTreeViewItem;
                    // Each node gets the menu only if the menu's class matches the node's data
                    // type. The walk recurses into every node, matched or not, so deep modules are
                    // reached.
                    if (treeItem.Tag is CData_Flow && contextmenu is ContextMenuFlow)
                    {
                        treeItem.ContextMenu = contextmenu;
                    }
                    else if (treeItem.Tag is CDataContainer_Para && contextmenu is ContextMenuVariable)
                    {
                        treeItem.ContextMenu = contextmenu;
                    }
                    else if (treeItem.Tag is CDataContainer_Modul && contextmenu is ContextMenuModulRoot)
                    {
                        treeItem.ContextMenu = contextmenu;
                    }
                    else if (treeItem.Tag is CData_Modul && contextmenu is ContextMenuModul)
                    {
                        treeItem.ContextMenu = contextmenu;
                    }
                    else if (treeItem.Tag is CData_App && contextmenu is ContextMenuApp)
                    {
                        treeItem.ContextMenu = contextmenu;
                    }
                    SetContextMenuFromRoot(treeItem, contextmenu);
                }
            }
        }


        /// <summary>
        /// 依当前被添加的数据对象类型创建一个树节点
        /// </summary>
        /// <param name="data">被添加的数据对象</param>
        private CIRTreeViewItem CreateTreeNodeByData(object data)
        {
            // Builds a node whose icon, title, tooltip and context menu depend on the data type,
            // and stores the data object in Tag; any other type returns null.
            CIRTreeViewItem treeViewItem;
            if (data is CIRData)
            {
                CIRData cirdata = data as CIRData;
                treeViewItem = new CIRTreeViewItem(SImageManager.ImageManager.CommonICON(ECommonICON.BMResourceNodeCIR).Source, cirdata.CIRName);
                // Root, app, flow and module-folder nodes get a Grid placeholder child so the node
                // has items; item_Expanded removes it and loads the real children.
                treeViewItem.Items.Add(new Grid());  //占位

            }
            else if (data is CData_App)
            {
                CData_App appdata = data as CData_App;
                treeViewItem = new CIRTreeViewItem(SImageManager.ImageManager.CommonICON(ECommonICON.BMResourceNodeApp).Source, appdata.AppName);
                treeViewItem.Items.Add(new Grid());  //占位
                //增加右键菜单
                treeViewItem.ContextMenu = appContextMenu;
                string tipstr = string.Empty;
                tipstr = appdata.AppName;
                if (!string.IsNullOrEmpty(appdata.AppBZ))
                {
                    tipstr = tipstr + "\r\n备注：" + appdata.AppBZ;
                }
                treeViewItem.ToolTip = tipstr;
            }
            else if (data is CData_Flow)
            {
                CData_Flow flowdata = data as CData_Flow;
                treeViewItem = new CIRTreeViewItem(SImageManager.ImageManager.CommonICON(ECommonICON.BMResourceNodeFlow).Source, flowdata.FlowName);
                treeViewItem.Items.Add(new Grid());  //占位
                treeViewItem.ContextMenu = flowContextMenu;
                string tipstr = string.Empty;
                tipstr = flowdata.FlowName;
                if (!string.IsNullOrEmpty(flowdata.Desc))
                {
                    tipstr = tipstr + "\r\n备注：" + flowdata.Desc;
                }
                treeViewItem.ToolTip = tipstr;
            }
            else if (data is CDataContainer_Para) //流程变量
            {
                // The variable folder node is titled with fixed text, has no placeholder and no
                // tooltip, so it has no children in the tree.
                treeViewItem = new CIRTreeViewItem(SImageManager.ImageManager.CommonICON(ECommonICON.BMResourceNodeFlowVariable).Source, "流程变量");
                treeViewItem.ContextMenu = VariableContextMenu;
            }
            else if (data is CDataContainer_Modul)
            {
                // The module folder node uses a closed and an opened folder image.
                treeViewItem = new CIRTreeViewItem(SImageManager.ImageManager.CommonICON(ECommonICON.BMFolderClosed).Source, SImageManager.ImageManager.CommonICON(ECommonICON.BMFolderOpened).Source, "流程模块");
                treeViewItem.Items.Add(new Grid());  //占位
                treeViewItem.ContextMenu = modulrootContextMenu;
            }
            else if (data is CData_Modul)
            {
                CData_Modul modulData = data as CData_Modul;
                // Module nodes are leaves: they get no placeholder, so expanding them loads
                // nothing.
                treeViewItem = new CIRTreeViewItem(SImageManager.ImageManager.CommonICON(ECommonICON.BMResourceNodeModule).Source, modulData.ModulName);
                treeViewItem.ContextMenu = modulContextMenu;
                #region 给树节点设置工具提示
                string tipstr = string.Empty;
                tipstr = modulData.ModulName;
                if (!string.IsNullOrEmpty(modulData.Desc))
                {
                    tipstr = tipstr + "\r\n备注：" + modulData.Desc;
                }
                treeViewItem.ToolTip = tipstr;
                #endregion

            }
            else
            {
                return null;
            }
            treeViewItem.Tag = data;
            return treeViewItem;
        }

        /// <summary>
        /// 插入一个节点到指定的TreeViewItem
        /// </summary>
        public CIRTreeViewItem InsertOneNode(CIRTreeViewItem parentnode, object data, int pos)
        {
            // Same as AddOneNode except the node goes in at index pos among its siblings or among
            // the top-level items; a top-level insert also selects the new node.
            CIRTreeViewItem node = CreateTreeNodeByData(data);
            if (parentnode == null) //添加到最根部
            {
                tree.Items.Insert(pos, node);
                node.IsSelected = true;
            }
            else//添加到指定item子下
            {
                parentnode.Items.Insert(pos, node);
            }
            node.Expanded += new RoutedEventHandler(item_Expanded);
            node.MouseDown += new MouseButtonEventHandler(item_MouseDown);
            node.MouseDoubleClick += new MouseButtonEventHandler(node_MouseDoubleClick);

            //添加父容器事件处理逻辑
            AddEventDealHandle(data);
            // Expanding here raises Expanded, so item_Expanded loads the node's children at once.
            node.IsExpanded = true;
            return node;
        }

        /// <summary>
        /// 增加一个节点到指定的TreeViewItem
        /// </summary>
        private CIRTreeViewItem AddOneNode(CIRTreeViewItem parentnode, object data)
        {
            // Creates the node for data, attaches it under parentnode or as a top-level item
            // (which is selected), hooks expand, mouse and double-click handling, and subscribes
            // the data's events.
            CIRTreeViewItem node = CreateTreeNodeByData(data);
            if (parentnode == null) //添加到最根部
            {
                tree.Items.Add(node);
                node.IsSelected = true;
            }
            else//添加到指定item子下
            {
                parentnode.Items.Add(node);
            }
            // Handlers are hooked before IsExpanded is set below, so the expansion reaches
            // item_Expanded.
            node.Expanded += new RoutedEventHandler(item_Expanded);
            node.MouseDown += new MouseButtonEventHandler(item_MouseDown);
            node.MouseDoubleClick += new MouseButtonEventHandler(node_MouseDoubleClick);

            //添加父容器事件处理逻辑
            AddEventDealHandle(data);
            // Setting IsExpanded raises Expanded, and item_Expanded calls AddOneNode for each
            // child, which expands again. A single AddOneNode(null, cirData) therefore builds the
            // tree down to the modules.
            node.IsExpanded = true;
            return node;
        }
        /// <summary>
        /// 资源树节点鼠标按下事件处理
        /// </summary>
        private void item_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // A right button press selects the node only when it lands on the header's title text
            // block, so commands run from the context menu act on the clicked node.
            if (sender is CIRTreeViewItem && e.Source is TextBlock)
            {
                TextBlock tboxSource = e.Source as TextBlock;
                CIRTreeViewItem treeItem = sender as CIRTreeViewItem;
                Grid grid = treeItem.Header as Grid;
                // The header is taken as a Grid whose third child is the title TextBlock; the
                // press must come from exactly that element.
                TextBlock tbox = grid.Children[2] as TextBlock;
                if (tboxSource == tbox && e.RightButton == MouseButtonState.Pressed)
                {
                    (sender as CIRTreeViewItem).IsSelected = true;
                }
            }
        }
        /// <summary>
        /// 资源树节点鼠标双击事件处理
        /// </summary>
        private void node_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Double-click on a module node opens its designer in logic-editor mode, and on the
            // variable folder runs the variable editor command; other nodes only reset the status
            // bar.
            CIRTreeViewItem treeItem;
            if (sender is CIRTreeViewItem)
            {
                treeItem = sender as CIRTreeViewItem;
            }
            else
            {
                return;
            }
            if (treeItem.Tag is CData_Modul)
            {
                Global.MainForm.MStatusBar.SetWaitText("正在打开模块设计器...");
                CData_Modul modul;
                // The module is read from the tree selection, not from the clicked node's Tag, so
                // nothing opens if the selection is not a module.
                modul = SelectedItem as CData_Modul;
                if (modul != null)
                {
                    //取XML，逻辑编辑器模式
                    Global.MainForm.MAvalonDockCtl.ShowDocumentContentModulDesigner(modul, true);
                }
            }
            else if (treeItem.Tag is CDataContainer_Para) //流程变量
            {
                Commands.CMDShowEditVariable.Run();
            }
            // Reset runs for every node, though the wait text is set only for modules.
            Global.MainForm.MStatusBar.Reset();
        }

        /// <summary>
        /// 资源树节点展开事件处理逻辑
        /// </summary>
        private void item_Expanded(object sender, RoutedEventArgs e)
        {
            // Expanded bubbles, so this handler also runs on ancestors when a child expands. The
            // placeholder and empty-items checks make those calls do nothing, because an already
            // loaded node has real children.
            CIRTreeViewItem treeItem = sender as CIRTreeViewItem;
            // Loading happens only once per node: the placeholder is removed, and children are
            // added only when the node is then empty.
            if (treeItem.Items.Count != 0 && treeItem.Items[0] is Grid)
            {
                treeItem.Items.Clear();
            }
            if (treeItem.Items.Count == 0)
            {
                object obj;
                obj = treeItem.Tag;
                if (obj is CIRData) //工程根节点，一次只显示工程根目录
                {
                    List<CData_App> applist;
                    // The app list comes from the cirData field passed to the constructor;
                    // DataContainer_App.Open supplies the apps.
                    applist = cirData.DataContainer_App.Open();
                    foreach (CData_App app in applist)
                    {
                        AddOneNode(treeItem, app);
                    }
                }
                else if (obj is CData_App) //打开工程节点的流程数据目录项
                {
                    List<CData_Flow> flowlist;
                    flowlist = (obj as CData_App).DataContainer_Flow.Open();
                    if (flowlist == null)
                    {
                        return;
                    }
                    foreach (CData_Flow flow in flowlist)
                    {
                        AddOneNode(treeItem, flow);
                    }
                }
                else if (obj is CData_Flow)
                {
                    CData_Flow dataFlow;
                    dataFlow = obj as CData_Flow;
                    // Modules are opened and the flow compiled only while the container is still
                    // ostClose. This keeps a flow from being recompiled each time its node is
                    // collapsed and expanded again.
                    if (dataFlow.DataContainer_Modul.OptionState == EOptionState.ostClose)
                    {
                        dataFlow.DataContainer_Modul.Open();
                        Global.CIRData.CIRCompile.CompileFlow(dataFlow);
                    }
                    // A flow node always gets two children in this order, the variable folder and
                    // then the module folder; InitExpand relies on the module folder being at
                    // index 1.
                    AddOneNode(treeItem, dataFlow.DataContainer_FlowPara);
                    AddOneNode(treeItem, dataFlow.DataContainer_Modul);


                }
                else if (obj is CDataContainer_Modul)
                {
                    // Adds one node per module already in the folder's List; the flow branch above
                    // has opened the container before this node is created.
                    CDataContainer_Modul dataContainerModul = obj as CDataContainer_Modul;
                    //遍历打开所有模块
                    foreach (CData_Modul modul in dataContainerModul.List)
                    {
                        AddOneNode(treeItem, modul);
                    }
                }
            }
        }

        /// <summary>
        /// 初次创建树
        /// </summary>
        private void InitTree()
        {
            // Creates the tree, shows it as this control's content, adds the root node (which
            // builds the full tree through item_Expanded), and draws a one-pixel gray line on top.
            tree = new CIRTreeView();
            this.Content = tree;
            AddOneNode(null, cirData);
            this.BorderThickness = new Thickness(0,1,0,0);
            this.BorderBrush = Brushes.Gray;
        }
        /// <summary>
        /// 初次展开树节点
        /// </summary>
        private void InitExpand()
        {
            // Leaves the root expanded and narrows the rest: only the first app and its first flow
            // stay expanded, and the first module of that flow is selected.
            CIRTreeViewItem CItem = this.RootTreeViewItem;
            CItem.IsExpanded = true;
            if (CItem == null)
            {
                return;
            }


            // FirstApp marks the first app node seen, FirstFlow the first flow expanded inside the
            // first app or a later one.
            bool FirstApp = false;
            bool FirstFlow = false;
            for (int i = 0; i < CItem.Items.Count; i++)
            {
                CIRTreeViewItem crItem = CItem.Items[i] as CIRTreeViewItem;
                if (crItem != null)
                {
                    if (FirstApp == false)
                    {
                        FirstApp = true;
                        crItem.IsExpanded = true;
                    }
                    else
                    {
                        crItem.IsExpanded = false;
                    }

                    for (int j = 0; j < crItem.Items.Count; j++)
                    {
                        CIRTreeViewItem cfItem = crItem.Items[j] as CIRTreeViewItem;
                        if (cfItem != null)
                        {
                            // If the first app has no flows, FirstFlow is still false at the next
                            // app, so that app's first flow is the one expanded. Every other flow
                            // is collapsed.
                            if (FirstApp && !FirstFlow)
                            {
                                FirstFlow = true;
                                cfItem.IsExpanded = true;
                                if (cfItem.Items.Count > 1)
                                {
                                    // Index 1 is the module folder; selecting its first module is
                                    // what ToSelectItem and the property panel then show.
                                    CIRTreeViewItem cModuls = cfItem.Items[1] as CIRTreeViewItem;
                                    if (cModuls != null && cModuls.Items.Count > 0)
                                    {
                                        CIRTreeViewItem cModul = cModuls.Items[0] as CIRTreeViewItem;
                                        if (cModul != null)
                                        {
                                            cModul.IsSelected = true;
                                        }

                                    }
                                }
                            }
                            else
                            {
                                cfItem.IsExpanded = false;
                            }
                        }

                    }
                }
            }
        }
        #endregion
        #region 构造函数
        /// <summary>
        /// Builds nothing: tree and cirData stay unset.
        /// </summary>
        public UserControlResourceTree()
        {
        }
        /// <summary>
        /// 构造函数初始化设计资源树
        /// </summary>
        /// <param name="mCirData">CS数据模型</param>
        public UserControlResourceTree(CIRData mCirData)
        {
            // The null check runs before InitTree, so no tree is built without data; InitTree must
            // run before InitExpand, which reads the root node.
            this.Focusable = false;
            this.cirData = mCirData;
            if (cirData == null)
            {
                throw new Exception("工程列表为空!");
            }
            InitTree();//初始化树
            InitExpand();//展开第一个工程的第一个流程的模块列表
        }

        #endregion
    }
}
