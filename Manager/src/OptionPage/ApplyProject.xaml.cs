/*
 * Page for maintaining application projects, each tied to a server-type control node, through a
 * browse/add/edit cycle driven by the DealType setter. Button clicks switch the mode or call
 * OnSave and OnDelete. These change the shared global app container first, push the whole control
 * configuration to the server through the update command, and undo the local change when that push
 * fails. Grid selection feeds mSelectedItem, which LoadData copies into the form and SetData
 * copies back. LoadUI rebinds the grid to a fresh copy of the container list after each save or
 * delete that does not throw.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Animation;

using WELVEMEX;
using CIRPub;
using CIRData;
using CIRResources;

namespace Manager.OptionPage
{
    /// <summary>
    /// ApplyProject.xaml 的交互逻辑
    /// </summary>
    public partial class ApplyProject : Page
    {
        //控制点列表
        private CDataContainer_CtlNode mCtlNodeContainer;
        //应用工程列表
        private CDataContainer_App mAppContainer;
        //选中列表
        private CData_App mSelectedItem;
        //数据修改状态
        private EDealType mDealType = EDealType.other;

        //临时行号
        private int tempDGIndex = -1;

        /// <summary>
        /// Setting the mode reconfigures the form, buttons and grid. Add and edit lock the grid and
        /// remember its row in tempDGIndex; returning to other restores that row. In add mode the
        /// selection is cleared to -1, which through dataGrid_SelectionChanged sets mSelectedItem
        /// to null, so SetData creates a new item.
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
                            ClearControl();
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
                            dataGrid.SelectedIndex = tempDGIndex;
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
                            // While tempDGIndex is still -1, as on first construction, this leaves
                            // no row selected; the constructor selects row 0 afterwards.
                            dataGrid.SelectedIndex = tempDGIndex;
                            break;
                        }
                    // Delete mode changes no controls; OnDelete runs without entering this mode.
                    case EDealType.delete:
                        {
                            break;
                        }
                }
            }
        }

        private void ClearControl()
        {
            txtAppName.Text = string.Empty;
            txtAppBZ.Text = string.Empty;
            cboSvrName.SelectedIndex = 0;
        }

        /// <summary>
        /// The flag means read-only: true locks both text boxes and disables the server combo, and
        /// false opens them for input.
        /// </summary>
        private void ReadonlyControl(bool isenable)
        {
            txtAppName.IsReadOnly = isenable;
            txtAppBZ.IsReadOnly = isenable;
            cboSvrName.IsEnabled = !isenable;
        }

        /// <summary>
        /// True is the editing state: only Save and Cancel are usable, so another add, edit or
        /// delete cannot start while a change is pending.
        /// </summary>
        private void EnableOperate(bool isenable)
        {
            btnNew.IsEnabled = !isenable;
            btnDel.IsEnabled = !isenable;
            btnEdit.IsEnabled = !isenable;
            btnSave.IsEnabled = isenable;
            btnCancel.IsEnabled = isenable;
        }

        /// <summary>
        /// On null it only disables Edit and Delete and leaves the fields unchanged, so in add mode
        /// the form keeps what ClearControl set.
        /// </summary>
        private void LoadData()
        {
            if (mSelectedItem == null)
            {
                btnEdit.IsEnabled = false;
                btnDel.IsEnabled = false;
                return;
            }
            txtAppName.Text = mSelectedItem.AppName;
            txtAppBZ.Text = mSelectedItem.AppBZ;
            cboSvrName.SelectedCIRItem = mSelectedItem.CtlNode;
        }

        /// <summary>
        /// Writes the form back into mSelectedItem. In add mode it builds a new item with the next
        /// AppID but does not add it to the container; OnSave does that. Example: with IDs 1, 2 and
        /// 5 the new AppID is 6, and with an empty list it is 1.
        /// </summary>
        private void SetData()
        {
            if (DealType == EDealType.add)
            {
                mSelectedItem = new CData_App();
                // The ID is the highest ID plus one, so after a delete it never repeats an ID.
                mSelectedItem.AppID = mAppContainer.List.Count == 0 ? 1 : mAppContainer.List.Max(c => c.AppID) + 1;
            }
            else if (DealType == EDealType.edit)
            {
                if (mSelectedItem == null)
                {
                    return;
                }
            }
            if (mSelectedItem == null)
            {
                return;
            }
            
            mSelectedItem.AppName = txtAppName.Text.Trim();
            mSelectedItem.AppBZ = txtAppBZ.Text.Trim();
            mSelectedItem.CtlNode = cboSvrName.SelectedCIRItem as CData_CtlNode;
        }

        /// <summary>
        /// Only control nodes of server type are offered. The grid is bound to a new
        /// ObservableCollection copied from the container, so later container changes show only
        /// after LoadUI runs again.
        /// </summary>
        private void LoadUI()
        {
            //服务器
            
            cboSvrName.DataBindWithTitle(mCtlNodeContainer.List.FindAll(c => c.CtlNodeType == CIRData.ECtlNodeType.cntServer), "Name", "请选择服务器");
            ObservableCollection<CData_App> mList = new ObservableCollection<CData_App>(mAppContainer.List);
            dataGrid.DataContext = mList;
            LoadData();
        }

        /// <summary>
        /// Sends the full control configuration serialized to XML, with emname left empty. CommInfo
        /// is shared static state, so the send fields must be set before Run and the reply read
        /// after it. A failed reply shows its message and returns false.
        /// </summary>
        private bool UpdateServer()
        {
            CIRComm.CommInfo.mSendInfo8001.emname = "";//发送全部
            CIRComm.CommInfo.mSendInfo8001.ctlconfxml = Global.CIRData.ParCTLConfig.ConvertToXml();
            Commands.CMAUpdateCommand.Run();
            if (CIRComm.CommInfo.mRecvInfo8001.XYM == CIRComm.ERetCode.success)
                return true;
            else
            {
                CIRMessageBox.ShowAlert(CIRComm.CommInfo.mRecvInfo8001.retmsg);
                return false;
            }
        }

        /// <summary>
        /// Checks, in order, that a server is chosen, that the name is valid and that no other app
        /// uses the trimmed name; a match with the item being edited is allowed. In edit mode the
        /// old field values are kept so a failed server update can restore them.
        /// </summary>
        private bool OnSave()
        {
            if (cboSvrName.SelectedCIRItem == null)
            {
                CIRMessageBox.ShowAlert("请选择服务器");
                return false;
            }
            if (!txtAppName.IsValidInput)
            {
                CIRMessageBox.ShowAlert(txtAppName.ErrorMessage);
                return false;
            }
            CData_App mAppTmp = mAppContainer.GetByName(txtAppName.Text.Trim());
            if (mAppTmp != null && mAppTmp != mSelectedItem)
            {
                CIRMessageBox.ShowAlert("该应用工程已存在.");
                return false;
            }

            string oldName = string.Empty;
            string oldBZ = string.Empty;
            CData_CtlNode oldNode = new CData_CtlNode();
            if (DealType == EDealType.edit)
            {
                oldName = mSelectedItem.AppName;
                oldBZ = mSelectedItem.AppBZ;
                oldNode = mSelectedItem.CtlNode;
            }
            
            SetData();
            if (mSelectedItem == null)
            {
                return false;
            }
            
            // The local container is changed before the server is updated; the finally block below
            // undoes this if the update does not succeed.
            mAppContainer.Add(mSelectedItem);

            bool updated = false;
            try
            {
                try
                {
                    updated = UpdateServer();
                }
                finally
                {
                    // Runs on both a false result and an exception. A false result is not an
                    // exception, so after this rollback the method still reaches LoadUI and
                    // returns true. An exception is reported by the outer catch, which returns
                    // false.
                    if (!updated)
                    {
                        if (DealType == EDealType.add)
                        {
                            mAppContainer.List.Remove(mSelectedItem);
                        }
                        if (DealType == EDealType.edit)
                        {
                            mSelectedItem.CtlNode = oldNode;
                            mSelectedItem.AppName = oldName;
                            mSelectedItem.AppBZ = oldBZ;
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
        /// Removes the selected app locally, then pushes the configuration; on a false result or an
        /// exception the app is added back. Only an exception makes it return false and skip
        /// rebinding the grid.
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
                mAppContainer.List.Remove(mSelectedItem);
                try
                {
                    if (!UpdateServer())
                    {
                        mAppContainer.Add(mSelectedItem);
                    }
                }
                catch (Exception ex)
                {
                    CIRMessageBox.ShowError(string.Format("更新后台失败,原因:{0}", ex.Message));
                    mAppContainer.Add(mSelectedItem);
                    return false;
                }

                // After rebinding, the form is emptied and the first row is selected, which loads
                // that row through dataGrid_SelectionChanged.
                LoadUI();
                ClearControl();
                dataGrid.SelectedIndex = 0;
                return true;
            }
            return false;
        }

        /// <summary>
        /// The button's Tag string picks the action. Delete and Save return to browse mode only
        /// when they report success, so a failed check leaves the form editable for correction.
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
                    DealType = EDealType.edit;
                    break;
                case "save":
                    if (OnSave())
                        DealType = EDealType.other;
                    break;
                case "cancel":
                    DealType = EDealType.other;//切换到浏览状态
                    // Re-reads the grid row and reloads the form, discarding unsaved text. After
                    // an add, the setter has already reselected the row that was current before
                    // it.
                    mSelectedItem = dataGrid.SelectedItem as CData_App;
                    LoadData();
                    break;

            }
        }

        //个体修改
        private void dataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Edit and Delete are enabled only in browse mode with a row selected; selection
            // changes during add or edit keep them off.
            mSelectedItem = dataGrid.SelectedItem as CData_App;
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

        public ApplyProject()
        {
            InitializeComponent();

            btnNew.MECommonICON = ECommonICON.BMNewItem;
            btnDel.MECommonICON = ECommonICON.BMDelelteItem;
            btnEdit.MECommonICON = ECommonICON.BMEditItem;
            btnSave.MECommonICON = ECommonICON.BMSaveItem;
            btnCancel.MECommonICON = ECommonICON.BMCancelItem;
            //控制点容器
            mCtlNodeContainer = Global.CIRData.DataContainer_CtlNode;
            //应用工程容器
            mAppContainer = Global.CIRData.DataContainer_App;

            // LoadUI reads both containers, so they are fetched before it runs.
            LoadUI();
            DealType = EDealType.other;
            // This comes after DealType = other, whose setter sets the index to tempDGIndex, which
            // is still -1 here. Selecting row 0 then fills the form through
            // dataGrid_SelectionChanged.
            dataGrid.SelectedIndex = 0;//缺省选择第一行数据



        }
    }
}
