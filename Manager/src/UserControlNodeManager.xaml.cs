/*
 * Lets the user add, edit and delete control nodes in the shared CtlNode container, shown as a
 * grid with a form for the selected node. The DealType setter switches the form between browsing,
 * adding and editing by toggling read-only fields, buttons and the grid. Save and delete change
 * the in-memory data first, then send the whole configuration to the backend through UpdateServer
 * and undo the local change if the update fails. Node types form a chain EM, Server, MAgent,
 * SAgent, where a parent has the type one step before its child, and only one EM may exist.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using CIRData;
using System.Collections.ObjectModel;
using CIRResources;
using CIRPub;
using CIRComm;
using WELVEMEX;

namespace Manager
{
    /// <summary>
    /// UserControlNodeManager.xaml 的交互逻辑
    /// </summary>
    public partial class UserControlNodeManager : System.Windows.Controls.UserControl
    {
        #region 声明
        /// <summary>
        /// Taken from Global.CIRData in the constructor. Save and delete add nodes to its List and
        /// remove them from it directly.
        /// </summary>
        private CIRData.CDataContainer_CtlNode mCtlNodeContainer;
        /// <summary>
        /// Node shown in the form. It is set from the grid selection and is null while adding until
        /// SetData creates the new node. OnSave and OnDelete act on this reference.
        /// </summary>
        private CData_CtlNode mSelectedItem;
        /// <summary>
        /// 结点结构改变后发生
        /// </summary>
        public event EventHandler NodeChanged;

        #region 子类
        /// <summary>
        /// Wraps a node type enum value so the type combo box can bind Name for display; the
        /// selected entry is cast back to CNodeType to read the enum.
        /// </summary>
        private class CNodeType
        {
            private ECtlNodeType mECtlNodeType;
            public ECtlNodeType MECtlNodeType
            {
                get { return mECtlNodeType; }
                set { mECtlNodeType = value; }
            }

            public String Name
            {
                get { return mECtlNodeType.ToString(); }
            }
        }
        #endregion

        #region 属性
        /// <summary>
        /// 结点类型切换
        /// </summary>
        private EDealType mDealType = EDealType.other;       
        /// <summary>
        /// Setting this reconfigures the whole form. mDealType is stored first, so the
        /// selection-change handlers fired by the SelectedIndex assignments below already see the
        /// new mode.
        /// </summary>
        private EDealType DealType
        {
            get { return mDealType; }
            set
            {

                mDealType = value;
                switch (mDealType)
                {
                    case EDealType.add:
                        this.ClearControl();
                        this.ReadonlyControl(false);
                        this.EnableOperate(true);
                        // The current grid row is kept in tempDGIndex and the selection is
                        // cleared. Clearing it fires dataGrid_SelectionChanged, which sets
                        // mSelectedItem to null, so SetData later creates a fresh node.
                        tempDGIndex = dataGrid.SelectedIndex;    
                        dataGrid.IsEnabled = false; dataGrid.SelectedIndex = -1;
                        break;
                    case EDealType.edit:
                        this.ReadonlyControl(false);
                        this.EnableOperate(true);
                        tempDGIndex = dataGrid.SelectedIndex;
                        dataGrid.IsEnabled = false; dataGrid.SelectedIndex =tempDGIndex;
                        this.cboNodeType.IsEnabled = false;
                        // mSelectedItem is dereferenced here, so edit mode needs a selected node.
                        // The type is locked, and for an EM node the IP and port stay read-only as
                        // well.
                        if (mSelectedItem.CtlNodeType == ECtlNodeType.cntEM)
                        {
                            txtAppPort.IsReadOnly = true;
                            txtIpAddrees.IsReadOnly = true;
                        }
                        break;
                    case EDealType.other:
                       this.ReadonlyControl(true);
                        this.EnableOperate(false);
                        if (mSelectedItem == null)
                        {
                            btnEdit.IsEnabled = false; btnDel.IsEnabled = false;
                        }
                        dataGrid.IsEnabled = true;
                        // Restores the row saved when add or edit began; for example, row 2 is
                        // selected again after an Add started from row 2 is saved or cancelled.
                        // tempDGIndex starts at -1, which leaves nothing selected.
                        dataGrid.SelectedIndex = tempDGIndex;
                        break;
                    case EDealType.delete:
                        break;
                }

            }
        }
        int tempDGIndex = -1;
        #endregion

        #region 方法
        /// <summary>
        ///清空内容
        /// </summary>
        private void ClearControl()
        {
            txtAppPort.Text = String.Empty;
            txtIpAddrees.Text = String.Empty;
            txtNodeDesc.Text = String.Empty;
            txtNodeName.Text = String.Empty;
            cboNodeType.SelectedIndex = 0; cboParentNode.SelectedIndex = 0;
        }

        /// <summary>
        /// 控件只读设置
        /// </summary>
        private void ReadonlyControl(bool isenable)
        {
            // Passing true locks the text boxes and disables both combo boxes; false unlocks them.
            this.txtAppPort.IsReadOnly = isenable;
            this.txtIpAddrees.IsReadOnly = isenable;
            this.txtNodeDesc.IsReadOnly = isenable;
            this.txtNodeName.IsReadOnly = isenable;
            this.cboNodeType.IsEnabled = !isenable;
            this.cboParentNode.IsEnabled = !isenable;
        }

        /// <summary>
        /// 控件状态设置
        /// </summary>
        private void EnableOperate(bool isenable)
        {
            // Save and Cancel are enabled exactly when New, Delete and Edit are not, so a pending
            // add or edit must be saved or cancelled before another action starts.
            this.btnNew.IsEnabled = !isenable;
            this.btnDel.IsEnabled = !isenable;
            this.btnEdit.IsEnabled = !isenable;
            this.btnSave.IsEnabled = isenable;
            this.btnCancel.IsEnabled = isenable;
        }

        /// <summary>
        /// 显示数据
        /// </summary>
        private void LoadData()
        {
            // With no selection the form keeps its current text, and only Edit and Delete are
            // disabled.
            if (mSelectedItem == null)
            {
                btnEdit.IsEnabled = false; btnDel.IsEnabled = false;
                return;
            }
            this.txtAppPort.Text = this.mSelectedItem.Port.ToString();
            this.txtIpAddrees.Text = this.mSelectedItem.IP;
            this.txtNodeDesc.Text = this.mSelectedItem.Desc;
            this.txtNodeName.Text = this.mSelectedItem.Name;
            CNodeType tmp;
            // Selects the type entry whose wrapped enum matches the node; entries whose tag is not
            // a CNodeType are skipped.
            foreach (CIRComboBoxItem item in cboNodeType.Items)
            {
                tmp = item.Tag as CNodeType;
                if (tmp == null) continue;
                if (tmp.MECtlNodeType == this.mSelectedItem.CtlNodeType)
                {
                    item.IsSelected = true;
                    break;
                }
            }
            // The parent choices depend on the type just selected, so they are rebuilt before the
            // node's parent is selected among them.
            LoadParentNode();
           cboParentNode.SelectedCIRItem = mSelectedItem.LastCtlNode;          
        }
        /// <summary>
        /// 取数据
        /// </summary>
        private void SetData()
        { 
            // In add mode a new node object is created and filled. Otherwise the selected node is
            // overwritten in place, which is why OnSave snapshots its old values first.
            if (DealType == EDealType.add)
            {
                mSelectedItem = new CIRData.CData_CtlNode();
            }
            else
            {
                if (mSelectedItem == null) return;
            }

            // int.Parse throws on text that is not a whole number. OnSave calls this only after
            // txtAppPort passes its IsValidInput check.
            mSelectedItem.Port = int.Parse(this.txtAppPort.Text);
            mSelectedItem.IP = this.txtIpAddrees.Text;
            mSelectedItem.Desc = this.txtNodeDesc.Text;
            mSelectedItem.Name = this.txtNodeName.Text;
            // OnSave has already rejected a missing type selection before this cast is read.
            mSelectedItem.CtlNodeType = (cboNodeType.SelectedCIRItem as CNodeType).MECtlNodeType;
            mSelectedItem.LastCtlNode = cboParentNode.SelectedCIRItem as CData_CtlNode;
            if (DealType == EDealType.add)
            {
                // A new node starts as not initialised, while an edited node is marked running.
                mSelectedItem.State = ECtlNodeState.cnsNotInit;
            }
            else
            {
                 mSelectedItem.State = ECtlNodeState.cnsRun;
            }
        }
        /// <summary>
        /// 显示UI
        /// </summary>
        private void LoadUI()
        {
            // The grid receives a new ObservableCollection copied from the container list, so it
            // shows adds and removals only when LoadUI runs again.
            ObservableCollection<CData_CtlNode> src = new ObservableCollection<CData_CtlNode>(mCtlNodeContainer.List);
            this.dataGrid.DataContext = src;
            LoadData();
        }

        private void LoadParentNode()
        {
            List<CData_CtlNode> nodes = new List<CData_CtlNode> { };
            CNodeType ntype = cboNodeType.SelectedCIRItem as CNodeType;
            if (ntype != null)
            {
                // Parents are limited to the type one step up the chain: a Server goes under an
                // EM, an MAgent under a Server, an SAgent under an MAgent. An EM gets an empty
                // list with an empty title. With no type chosen, the list is empty and shows the
                // prompt title.
                switch (ntype.MECtlNodeType)
                {
                    case ECtlNodeType.cntEM:
                        cboParentNode.DataBindWithTitle(nodes, "Name", "");
                        return;
                    case ECtlNodeType.cntServer:
                        nodes = mCtlNodeContainer.List.FindAll(c => c.CtlNodeType == ECtlNodeType.cntEM);
                        break;
                    case ECtlNodeType.cntMAgent:
                        nodes = mCtlNodeContainer.List.FindAll(c => c.CtlNodeType == ECtlNodeType.cntServer);
                        break;
                    case ECtlNodeType.cntSAgent:
                        nodes = mCtlNodeContainer.List.FindAll(c => c.CtlNodeType == ECtlNodeType.cntMAgent);
                        break;
                    default:
                        break;                     
              

                }
            }
            cboParentNode.DataBindWithTitle(nodes, "Name", "请选择上级结点");
        }
      
       


        /// <summary>
        /// 本地正确时则更新后台数据
        /// </summary>
        /// <returns></returns>
        private bool UpdateServer()
        {
            // Fills the shared static request buffer in CommInfo with an empty emname and the
            // whole control configuration as XML, runs the command, then reads the shared reply.
            // Because the whole configuration is sent, callers change the in-memory data before
            // calling.
            CIRComm.CommInfo.mSendInfo8001.emname = "";
            CIRComm.CommInfo.mSendInfo8001.ctlconfxml =   Global.CIRData.ParCTLConfig.ConvertToXml();
            Commands.CMAUpdateCommand.Run();
            // Any reply code other than success shows the backend message and returns false.
            // Exceptions thrown by the command are not caught here; they reach the caller.
            if (CIRComm.CommInfo.mRecvInfo8001.XYM!= ERetCode.success)
            {
                CIRMessageBox.ShowError(String.Format("更新后台失败,原因:{0}", CIRComm.CommInfo.mRecvInfo8001.retmsg));
                return false;
            }
            return true;
        }
        #endregion

        #region 事件代理区
        /// <summary>
        /// 保存时操作
        /// </summary>
        private bool OnSave()
        {           
            // The checks run in a fixed order and stop at the first failure, each showing an
            // alert: type chosen, single EM, valid field input, parent chosen for non-EM nodes,
            // unique name, then unique IP and port pair.
            if (cboNodeType.SelectedCIRItem == null)
            {
                CIRMessageBox.ShowAlert("请选择结点类型");
                return false;
            }

            // A second EM is refused only when adding, so editing the existing EM passes this
            // check.
            if (mCtlNodeContainer.List.Exists(c => c.CtlNodeType == ECtlNodeType.cntEM) && (cboNodeType.SelectedCIRItem as CNodeType).MECtlNodeType == ECtlNodeType.cntEM && this.DealType == EDealType.add)
            {
                CIRMessageBox.ShowAlert("只能有一个EM结点");
                return false;
            }
            if (!txtNodeName.IsValidInput)
            {
                CIRMessageBox.ShowAlert(txtNodeName.ErrorMessage);
                return false;
            }           
            if (!txtIpAddrees.IsValidInput)
            {
                CIRMessageBox.ShowAlert(txtIpAddrees.ErrorMessage);
                return false;
            }
            if (!txtAppPort.IsValidInput)
            {
                CIRMessageBox.ShowAlert(txtAppPort.ErrorMessage);
                 return false;
            }
            if (cboParentNode.SelectedCIRItem == null && (cboNodeType.SelectedCIRItem as CNodeType).MECtlNodeType != ECtlNodeType.cntEM)
            {
                CIRMessageBox.ShowAlert("请选择上级结点");
                return false;
            }
            CData_CtlNode tmpNode = mCtlNodeContainer.GetByName(this.txtNodeName.Text.Trim());
            // A name that matches the node being edited is allowed. In add mode mSelectedItem is
            // null, so any existing node with that name rejects the save.
            if (tmpNode != null && tmpNode != this.mSelectedItem)
            {
                CIRMessageBox.ShowAlert("该结点名已重复.请重新输入");
                txtNodeName.IsValidInput = false;
                return false;
            }
            // Only the pair must be unique: another node with the same IP but a different port
            // passes, while one with the same IP and the same port fails and marks both fields
            // invalid.
            List<CData_CtlNode> tmplist = mCtlNodeContainer.List.Where(t => t != this.mSelectedItem && t.Port.ToString() == txtAppPort.Text.Trim() && t.IP.ToString() == txtIpAddrees.Text.Trim()).ToList();
            if (tmplist.Count != 0)
            {
                CIRMessageBox.ShowAlert("该IP地址和端口号已被占用.请重新输入");
                txtAppPort.IsValidInput = false;
                txtIpAddrees.IsValidInput = false;
                return false;
            }

            #region 更改保护
            // Snapshot of the edited node's values, so the finally block can restore them if the
            // backend update fails. In add mode these defaults go unused.
            ECtlNodeType oldCtlNodeType = ECtlNodeType.cntEM;
            string oldName = String.Empty;
            string oldIp = String.Empty;
            int oldPort = 0;
            CData_CtlNode lastCtlNode = new CData_CtlNode();
            string desc = String.Empty;
            if (DealType == EDealType.edit)
            {
                // Refuses to change the type of an existing node.
                if (mSelectedItem.CtlNodeType != (cboNodeType.SelectedCIRItem as CNodeType).MECtlNodeType)
                {
                    CIRMessageBox.ShowAlert("结点生成后.不能更改结点类型");
                    return false;
                }
                oldCtlNodeType = mSelectedItem.CtlNodeType;
                oldName = mSelectedItem.Name;
                oldIp = mSelectedItem.IP;
                oldPort = mSelectedItem.Port;
                lastCtlNode = mSelectedItem.LastCtlNode;
                desc = mSelectedItem.Desc;
            }
            #endregion
            // SetData writes the form into mSelectedItem, creating the node when adding. A new
            // node goes into the container before UpdateServer runs, so it is part of the
            // configuration that is sent.
            SetData();
            if (mSelectedItem == null) return false;
            if (DealType == EDealType.add)
            {
                mCtlNodeContainer.Add(mSelectedItem);
            }
            bool updated = false;
            try
            {
               // If the backend refuses or the update throws, the new node is removed again or the
               // edited node gets its saved values back. A refusal still goes on to reload the grid
               // and return true.
               try
               {
                    updated = UpdateServer();
               }
               finally
               {
                    if (!updated)
                    {
                        if (DealType == EDealType.add)
                        {
                            mCtlNodeContainer.List.Remove(mSelectedItem);
                        }
                        if (DealType == EDealType.edit)
                        {
                            mSelectedItem.CtlNodeType = oldCtlNodeType;
                            mSelectedItem.Name = oldName;
                            mSelectedItem.IP = oldIp;
                            mSelectedItem.Port = oldPort;
                            mSelectedItem.LastCtlNode = lastCtlNode;
                            mSelectedItem.Desc = desc;
                        }
                    }
               }
            }
            catch (Exception ee)
            {
                // An exception from UpdateServer reaches this point after the finally block has
                // already rolled back, so the grid is not reloaded.
                CIRMessageBox.ShowError(String.Format("更新后台失败,原因:{0}", ee.Message));
              
                return false;
            }
           
            this.LoadUI();
            return true;
        }

        private bool OnDelete()
        {
            if (mSelectedItem == null)
            {
                CIRMessageBox.ShowInfo("请选择需要删除的内容");
                return false;
            }
            if (CIRMessageBox.ShowConfirm("确认删除吗?") != MessageBoxResult.Yes) { return false; }
            // Deletion cascades by type: an EM is refused, a Server takes its parameters, apps,
            // MAgents and their SAgents with it, an MAgent takes its SAgents, and an SAgent is
            // removed alone.
            switch (mSelectedItem.CtlNodeType)
            {
                    case ECtlNodeType.cntEM:
                    CIRMessageBox.ShowAlert("em结点不允许被删除");
                    return false;
                case ECtlNodeType.cntServer:
                    // A Server that is running cannot be deleted; its parameters, apps and child
                    // agents are removed first.
                    if (mSelectedItem.State == ECtlNodeState.cnsRun)
                    {
                        CIRMessageBox.ShowAlert(mSelectedItem.CtlID + "号server节点正在运行,不能删除!");
                        return false;
                    }
                    //先删匹配表信息
                    this.DeleteParaByCtlNode(mSelectedItem);
                    //先删应用程序表信息
                    this.DeleteAppByCtlNode(mSelectedItem);                   
                    //先删经理节点及下属代理节点信息
                    this.DeleteMAgentByCtlNode(mSelectedItem);
                    break;
                case ECtlNodeType.cntMAgent:
                    //先删除部属代理信息
                    this.DeleteSAgentByCtlNode(mSelectedItem);
                    break;
                case ECtlNodeType.cntSAgent:
                    break;
                default:
                    break;
            }
            // The node leaves the list before the update, because the XML sent to the backend is
            // built from the current configuration. Only the node is put back if the update fails;
            // the child records removed above are not.
            mCtlNodeContainer.List.Remove(mSelectedItem);
            try
            {
                if (!UpdateServer())
                {
                    mCtlNodeContainer.List.Add(mSelectedItem);
                }
            }
            catch (Exception ee)
            {
                mCtlNodeContainer.List.Add(mSelectedItem);
                CIRMessageBox.ShowError(String.Format("更新后台失败,原因:{0}", ee.Message));
                return false;
            }            
            this.LoadUI();
            // LoadUI refills the form from the removed node still held in mSelectedItem, so
            // ClearControl follows to empty it.
            ClearControl();
            return true;
        }

        #endregion
        /// <summary>
        /// 构造函数
        /// </summary>
        public UserControlNodeManager()
        {
            InitializeComponent();
            //ToolBar
            btnNew.MECommonICON = ECommonICON.BMNewItem;
            btnDel.MECommonICON = ECommonICON.BMDelelteItem;
            btnEdit.MECommonICON = ECommonICON.BMEditItem;
            btnSave.MECommonICON = ECommonICON.BMSaveItem;
            btnCancel.MECommonICON = ECommonICON.BMCancelItem;    
            //container
            mCtlNodeContainer = Global.CIRData.DataContainer_CtlNode;
            //nodetype data
            List<CNodeType> nodetype = new List<CNodeType> { };
            nodetype.Add(new CNodeType { MECtlNodeType = ECtlNodeType.cntEM });
            nodetype.Add(new CNodeType { MECtlNodeType = ECtlNodeType.cntServer });
            nodetype.Add(new CNodeType { MECtlNodeType = ECtlNodeType.cntMAgent });
            nodetype.Add(new CNodeType { MECtlNodeType = ECtlNodeType.cntSAgent });
            this.cboNodeType.DataBindWithTitle(nodetype, "Name", "请选择结点类型");
            LoadUI();
            // With no EM node yet, the control opens in add mode with the login IP and port filled
            // in. The type box, the parent box and Cancel are locked, and New, Delete and Edit are
            // off, so this node must be saved before anything else can be done.
            if (!mCtlNodeContainer.List.Exists(c => c.CtlNodeType == ECtlNodeType.cntEM))
            {
                DealType = EDealType.add;
                txtAppPort.Text = Global.LoginPort.ToString();
                txtIpAddrees.Text = Global.LoginIP;
                this.cboNodeType.SelectedIndex = 1;
                cboNodeType.IsEnabled = false; btnCancel.IsEnabled = false; cboParentNode.IsEnabled = false;
                return;
            }
            else
            {
                DealType = EDealType.other;
                // Otherwise browse mode starts on the first grid row, which loads that row into
                // the form through dataGrid_SelectionChanged.
                dataGrid.SelectedIndex = 0;
            }
        }
        #endregion

        #region 其他事件
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            CIRButton btn = sender as CIRButton;
            // The button's Tag text picks the action. Only a successful save or delete returns to
            // browse mode and raises NodeChanged, so a failed save leaves the form in add or edit
            // mode for correction.
            switch (btn.Tag.ToString())
            {
                case "add":
                    DealType = EDealType.add;
                    break;
                case "del":
                    if (this.OnDelete())
                    {
                        DealType = EDealType.other;
                        if (NodeChanged != null) NodeChanged(this, EventArgs.Empty);
                    }
                    break;
                case "edit":              
                    DealType = EDealType.edit;
                    break;
                case "save":
                    if (this.OnSave())
                    {
                       DealType = EDealType.other;
                        if (NodeChanged != null) NodeChanged(this, EventArgs.Empty);
                    }
                    break;
                case "cancel":
                    DealType = EDealType.other;
                    // Reloads the form from the grid row to discard any unsaved text.
                    mSelectedItem = dataGrid.SelectedItem as CData_CtlNode;
                    LoadData();
                    break;
                default:
                    break;
            }
        }

        private void DeleteAppByCtlNode(CData_CtlNode ctlNode)
        {
            CDataContainer_App container = Global.CIRData.DataContainer_App;
            // Apps are matched to the node by name, not by reference.
            container.List.RemoveAll(c => c.CtlNode.Name == ctlNode.Name);
        }

        private void DeleteParaByCtlNode(CData_CtlNode ctlNode)
        {
            CDataContainer_Para container = ctlNode.DataContainer_CtlNodePara;
            // Walks the list backwards so that removals do not shift entries still to be visited.
            // The test looks at the container's parent, not at entry i, so when that parent is a
            // node with this name, every entry is removed.
            for (int i = container.List.Count - 1; i >= 0; i--)
            {
                if (container.Parent is CData_CtlNode && ctlNode.Name == (container.Parent as CData_CtlNode).Name)
                {
                    container.List.Remove(container.List[i]);
                }
            }
        }

        private void DeleteSAgentByCtlNode(CData_CtlNode ctlNode)
        {
            // Children are matched by reference to the parent node and by type.
            mCtlNodeContainer.List.RemoveAll(c => c.LastCtlNode == ctlNode && c.CtlNodeType == ECtlNodeType.cntSAgent);

        }

        private void DeleteMAgentByCtlNode(CData_CtlNode ctlNode)
        {
            // The MAgents are copied into a separate list first. Their SAgents are removed before
            // RemoveAll takes the MAgents themselves out of the container.
            List<CData_CtlNode> mAgents = mCtlNodeContainer.List.Where(c => c.LastCtlNode == ctlNode && c.CtlNodeType == ECtlNodeType.cntMAgent).ToList();
            for (int i = 0; i < mAgents.Count; i++)
            {
                this.DeleteSAgentByCtlNode(mAgents[i]);
            }
            mCtlNodeContainer.List.RemoveAll(c => c.LastCtlNode == ctlNode && c.CtlNodeType == ECtlNodeType.cntMAgent);
        }

        #endregion      

        private void dataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {//selected item change ,refresh ui
            mSelectedItem = (sender as DataGrid).SelectedItem as CData_CtlNode;
            // Edit and Delete are enabled only while browsing, so a selection change during add or
            // edit leaves them off.
            if (mSelectedItem != null && DealType == EDealType.other)
            {
                btnEdit.IsEnabled = true; btnDel.IsEnabled = true;
            }
            else
            { btnEdit.IsEnabled = false; btnDel.IsEnabled = false; }
            this.LoadData();
        }

        private void cboNodeType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Changing the type rebuilds the parent list for the new type.
            LoadParentNode();
        }
    }
}
