/*
 * Page for maintaining variables stored under each server-type control node, using the same
 * browse/add/edit cycle through its DealType setter. The grid shows a flat list gathered from
 * every server's variable container, and a variable's owning node is reached through
 * Parent.Parent. Saving edits the owner's container directly and moves the variable when another
 * server is chosen. It then pushes the whole configuration and reloads it from the sent XML, and a
 * failed push puts the variable back. Once a variable is saved as encrypted, its encryption choice
 * is locked.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Animation;

using CIRPub;
using CIRData;
using WELVEMEX;
using CIRResources;

namespace Manager.OptionPage
{
    /// <summary>
    /// ParaSet.xaml 的交互逻辑
    /// </summary>
    public partial class ParaSet : Page
    {
        //控制点容器
        private CDataContainer_CtlNode mCtlNodeContainer;

        /// <summary>
        /// Current form mode. It is set through DealType so the controls follow it.
        /// </summary>
        private EDealType mDealType = EDealType.other;

        //选中的参数
        private CData_Para mSelectedItem;

        //变量列表
        private List<CData_Para> mParaList;

        //临时行号
        private int tempDGIndex = -1;

        //选中的服务器,为当前选中节点.
        private CData_CtlNode SelectedSvr
        {
            // Returns null when the combo's selected item is not a control node, for example when
            // nothing is selected.
            get
            {
                return cboNodeName.SelectedCIRItem as CData_CtlNode;
            }
        }

        /// <summary>
        /// Add mode clears the selection to -1, which through dataGrid_SelectionChanged nulls
        /// mSelectedItem and, via LoadData, empties the form. In edit and browse modes a remembered
        /// index of -1 becomes row 0, so row 0 is requested instead of no row.
        /// </summary>
        private EDealType DealType
        {
            get
            {
                return mDealType;
            }
            set
            {
                mDealType = value;
                switch (mDealType)
                {
                    case EDealType.add:
                        {
                            ReadonlyControl(false);
                            EnableOperate(true);
                            tempDGIndex = dataGrid.SelectedIndex;
                            dataGrid.IsEnabled = false;
                            dataGrid.SelectedIndex = -1;
                            break;
                        }
                    case EDealType.edit:
                        {
                            ReadonlyControl(false);
                            EnableOperate(true);
                            tempDGIndex = dataGrid.SelectedIndex;
                            dataGrid.IsEnabled = false;
                            if (tempDGIndex == -1) tempDGIndex = 0;
                            dataGrid.SelectedIndex = tempDGIndex;
                            // ReadonlyControl has just enabled this combo; for a variable that is
                            // already encrypted it is disabled again so encryption cannot be
                            // switched off.
                            if (mSelectedItem != null && mSelectedItem.IsEncryption)
                                cboIsEncry.IsEnabled = false;
                            break;
                        }
                    case EDealType.other:
                        {
                            ReadonlyControl(true);
                            EnableOperate(false);
                            if (mSelectedItem == null)
                            {
                                btnEdit.IsEnabled = false;
                                btnDel.IsEnabled = false;
                            }
                            dataGrid.IsEnabled = true;
                            if (tempDGIndex == -1) tempDGIndex = 0;
                            dataGrid.SelectedIndex = tempDGIndex;
                            break;
                        }

                    // No controls change in delete mode; OnDelete works without entering it.
                    case EDealType.delete:
                        {
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// 清空控件数据
        /// </summary>
        private void ClearControl()
        {
            txtParaName.Text = string.Empty;
            txtParaValue.Text = string.Empty;
            cboNodeName.SelectedIndex = 0;
            cboParaType.SelectedIndex = 0;
            cboIsEncry.SelectedIndex = 0;
        }

        /// <summary>
        /// 所有控件置为只读
        /// </summary>
        /// <param name="isenable"></param>
        private void ReadonlyControl(bool isenable)
        {
            txtParaName.IsReadOnly = isenable;
            txtParaValue.IsReadOnly = isenable;
            cboParaType.IsEnabled = !isenable;
            cboIsEncry.IsEnabled = !isenable;
            cboNodeName.IsEnabled = !isenable;
        }

        /// <summary>
        /// 操作按钮禁用
        /// </summary>
        /// <param name="isenable"></param>
        private void EnableOperate(bool isenable)
        {
            btnNew.IsEnabled = !isenable;
            btnDel.IsEnabled = !isenable;
            btnEdit.IsEnabled = !isenable;
            btnSave.IsEnabled = isenable;
            btnCancel.IsEnabled = isenable;
        }

        /// <summary>
        /// The form is cleared first so that a null item leaves no values from the previous row.
        /// The value box shows ValueShowDesc, not ParaValue, and the type combo uses index 1 for
        /// the date type and 0 for any other type.
        /// </summary>
        private void LoadData()
        {
            ClearControl();

            if (mSelectedItem == null)
            {
                btnEdit.IsEnabled = false;
                btnDel.IsEnabled = false;
                return;
            }
            txtParaName.Text = mSelectedItem.ParaName;
            txtParaValue.Text = mSelectedItem.ValueShowDesc;
            // A variable without a parent leaves the node combo at the index ClearControl set.
            if (mSelectedItem.Parent != null)
                cboNodeName.SelectedCIRItem = mSelectedItem.Parent.Parent as CData_CtlNode;

            cboParaType.SelectedIndex = mSelectedItem.Type == ParaType.date ? 1 : 0;
            cboIsEncry.SelectedCIRText = mSelectedItem.EncrDesc;
            if (mSelectedItem.IsEncryption)
                cboIsEncry.IsEnabled = false;
        }

        /// <summary>
        /// Requires SelectedSvr to be non-null, which OnSave checks first. A new variable is added
        /// to the chosen server's list here, before the server is updated. In edit mode, choosing
        /// another server moves the variable from its old owner's list to the new one.
        /// </summary>
        private void SetData()
        {
            if (DealType == EDealType.add)
            {
                mSelectedItem = new CData_Para();
                SelectedSvr.DataContainer_CtlNodePara.List.Add(mSelectedItem);
            }
            else if (DealType == EDealType.edit)
            {
                if (mSelectedItem.Parent.Parent != SelectedSvr)
                {
                    CData_CtlNode mNodePre = mSelectedItem.Parent.Parent as CData_CtlNode;
                    mNodePre.DataContainer_CtlNodePara.List.Remove(mSelectedItem);
                    SelectedSvr.DataContainer_CtlNodePara.List.Add(mSelectedItem);
                }
            }
            mSelectedItem.ParaName = txtParaName.Text.Trim();
            mSelectedItem.ParaValue = txtParaValue.Text.Trim();
            // This text must match the ComboBoxItem content in ParaSet.xaml; any other text maps
            // to the first option. cboParaType's first item is 普通变量, its second the date type.
            mSelectedItem.IsEncryption = cboIsEncry.SelectedCIRText == "是" ? true : false;
            mSelectedItem.Type = cboParaType.SelectedIndex == 0 ? ParaType.comm : ParaType.date;
        }

        /// <summary>
        /// Re-reads the container from Global on each call, so data reloaded by UpdateServer is
        /// picked up. mParaList is rebuilt by walking each server node's variables in list order,
        /// and the grid gets a new ObservableCollection copied from it.
        /// </summary>
        private void LoadUI()
        {
            mCtlNodeContainer = Global.CIRData.DataContainer_CtlNode;
            //服务器
            cboNodeName.DataBindWithTitle(mCtlNodeContainer.List.FindAll(c => c.CtlNodeType == ECtlNodeType.cntServer), "Name", "请选择服务器");

            if (mParaList == null)
                mParaList = new List<CData_Para>();
            mParaList.Clear();
            mCtlNodeContainer.List.FindAll(c => c.CtlNodeType == ECtlNodeType.cntServer).ForEach(c =>
            {
                //变量列表
                c.DataContainer_CtlNodePara.List.ForEach(p =>
                {
                    mParaList.Add(p);
                });
            });

            ObservableCollection<CData_Para> mList = new ObservableCollection<CData_Para>(mParaList);
            dataGrid.DataContext = mList;
            LoadData();
        }

        /// <summary>
        /// On success the global configuration is reloaded from the same XML that was sent. The
        /// send and reply fields live in shared static CommInfo, so they are set before Run and
        /// read after it.
        /// </summary>
        private bool UpdateServer()
        {
            CIRComm.CommInfo.mSendInfo8001.emname = "";//发送全部
            CIRComm.CommInfo.mSendInfo8001.ctlconfxml = Global.CIRData.ParCTLConfig.ConvertToXml();
            Commands.CMAUpdateCommand.Run();
            if (CIRComm.CommInfo.mRecvInfo8001.XYM == CIRComm.ERetCode.success)
            {
                Global.CIRData.ParCTLConfig.ConvertFromXML(CIRComm.CommInfo.mSendInfo8001.ctlconfxml);
                return true;
            }
            else
            {
                CIRMessageBox.ShowError(string.Format("更新后台失败,原因:{0}", CIRComm.CommInfo.mRecvInfo8001.retmsg));
                return false;
            }
        }

        /// <summary>
        /// Checks run in order: a server is chosen, the name is valid, the value is valid, and no
        /// other variable under the chosen server has that name. The current item's values are kept
        /// together with its owner, so an edit can be rolled back even after SetData has moved it.
        /// </summary>
        private bool OnSave()
        {
            if (SelectedSvr == null)
            {
                CIRMessageBox.ShowAlert("请选择服务器");
                return false;
            }
            if (!txtParaName.IsValidInput)
            {
                CIRMessageBox.ShowAlert(txtParaName.ErrorMessage);
                return false;
            }
            if (!txtParaValue.IsValidInput)
            {
                CIRMessageBox.ShowAlert(txtParaValue.ErrorMessage);
                return false;
            }

            // A match that is the item being edited is allowed; any other match marks the name box
            // invalid.
            CData_Para mParaTmp = SelectedSvr.DataContainer_CtlNodePara.GetByName(txtParaName.Text);
            if (mParaTmp != null && mParaTmp != mSelectedItem)
            {
                CIRMessageBox.ShowAlert("该变量名已重复.请重新输入");
                txtParaName.IsValidInput = false;
                return false;
            }

            string oldName = string.Empty;
            string oldValue = string.Empty;
            bool oldIsEncryption = false;
            ParaType oldType = ParaType.comm;
            CData_CtlNode ctlNode = new CData_CtlNode();
            if (mSelectedItem != null)
            {
                oldName = mSelectedItem.ParaName;
                oldValue = mSelectedItem.ParaValue;
                oldIsEncryption = mSelectedItem.IsEncryption;
                oldType = mSelectedItem.Type;
                ctlNode = mSelectedItem.Parent.Parent as CData_CtlNode;
            }

            // The warning appears only when encryption is chosen and the combo is still enabled,
            // meaning the variable is not already encrypted. Answering No returns false, so
            // Button_Click keeps the form in its editing state.
            if (cboIsEncry.SelectedCIRText == "是" && cboIsEncry.IsEnabled)
            {
                MessageBoxResult result = CIRMessageBox.ShowConfirm("若是保存为加密状态,则这个变量以后就不能更改为未加密状态!");
                if (result == MessageBoxResult.No)
                    return false;
            }
            SetData();

            bool updated = false;
            try
            {
                try
                {
                    updated = UpdateServer();
                }
                finally
                {
                    // Runs on a false result and on an exception. For an add it removes the new
                    // variable from the chosen server. For an edit it takes the variable from its
                    // current owner, restores the old values and adds it back to the old owner's
                    // list. A false result still continues to LoadUI and returns true.
                    if (!updated)
                    {
                        if (DealType == EDealType.add)
                        {
                            SelectedSvr.DataContainer_CtlNodePara.List.Remove(mSelectedItem);
                        }
                        if (DealType == EDealType.edit)
                        {
                            SelectedSvr.DataContainer_CtlNodePara.List.Remove(mSelectedItem);
                            mSelectedItem.ParaName = oldName;
                            mSelectedItem.ParaValue = oldValue;
                            mSelectedItem.IsEncryption = oldIsEncryption;
                            mSelectedItem.Type = oldType;
                            ctlNode.DataContainer_CtlNodePara.List.Add(mSelectedItem);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CIRMessageBox.ShowError(string.Format("更新后台失败,原因:{0}", ex.Message));
                return false;
            }

            LoadUI();

            return true;
        }

        /// <summary>
        /// The owner is read before the variable is deleted by name from its container. On a false
        /// update result or an exception, the same object is added back to that owner's list; only
        /// an exception returns false.
        /// </summary>
        private bool OnDelete()
        {
            if (mSelectedItem == null)
            {
                CIRMessageBox.ShowInfo("请选择需要删除的内容");
                return false;
            }
            if (CIRMessageBox.ShowConfirm("确认删除吗?") == MessageBoxResult.Yes)
            {
                CData_CtlNode mPreNode = mSelectedItem.Parent.Parent as CData_CtlNode;
                mPreNode.DataContainer_CtlNodePara.Delete(mSelectedItem.ParaName);

                try
                {
                    if (!UpdateServer())
                    {
                        mPreNode.DataContainer_CtlNodePara.List.Add(mSelectedItem);
                    }
                }
                catch (Exception ex)
                {
                    CIRMessageBox.ShowError(string.Format("更新后台失败,原因:{0}", ex.Message));
                    mPreNode.DataContainer_CtlNodePara.List.Add(mSelectedItem);
                    return false;
                }

                // The form is not cleared here. Button_Click then sets browse mode, whose setter
                // reselects the row at tempDGIndex.
                LoadUI();
                return true;
            }
            return false;
        }

        /// <summary>
        /// The Tag string picks the action. Edit starts only when a variable is selected, and Save
        /// or Delete leave the current mode only on success.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            //保存按钮
            CIRButton btn = sender as CIRButton;
            switch (btn.Tag.ToString())
            {
                case "add":
                    DealType = EDealType.add;
                    break;
                case "del":
                    if (OnDelete())
                        DealType = EDealType.other;
                    break;
                case "edit":
                    if (mSelectedItem != null)
                        DealType = EDealType.edit;
                    break;
                case "save":
                    if (OnSave())
                        DealType = EDealType.other;
                    break;
                case "cancel":
                    DealType = EDealType.other;//切换到浏览状态
                    // Cancel rebuilds the list and the form from the stored data, so unsaved input
                    // is dropped.
                    LoadUI();
                    break;
            }
        }
        //个体修改
        private void dataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Edit and Delete are usable only in browse mode with a variable selected.
            mSelectedItem = dataGrid.SelectedItem as CData_Para;
            if (mSelectedItem != null && DealType == EDealType.other)
            {
                btnEdit.IsEnabled = true;
                btnDel.IsEnabled = true;
            }
            else
            {
                btnEdit.IsEnabled = false;
                btnDel.IsEnabled = false;
            }
            LoadData();
        }

        public ParaSet()
        {
            InitializeComponent();

            btnNew.MECommonICON = ECommonICON.BMNewItem;
            btnDel.MECommonICON = ECommonICON.BMDelelteItem;
            btnEdit.MECommonICON = ECommonICON.BMEditItem;
            btnSave.MECommonICON = ECommonICON.BMSaveItem;
            btnCancel.MECommonICON = ECommonICON.BMCancelItem;
            //控制点容器
            mCtlNodeContainer = Global.CIRData.DataContainer_CtlNode;

            //加载数据
            LoadUI();
            // Setting index 0 loads the first variable. The browse-mode setter that follows keeps
            // row 0, because tempDGIndex is still -1 and becomes 0.
            dataGrid.SelectedIndex = 0;
            DealType = EDealType.other;
        }
    }
}
