/*
 * Edits the job-type list held in the global data container through a grid, a form of text boxes
 * and two icon pickers. The DealType property is the one mode switch: setting it to add, edit or
 * other (view) toggles read-only state, the button set and the grid, and view mode reloads the
 * form from the selected row. Save and delete change the container first, then push the whole
 * control configuration through UpdateServer, and put the container back when the push fails or
 * throws. The grid shows a fresh filtered copy of the container list, which LoadUI rebuilds after
 * each completed save or delete.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using CIRData;
using System.Windows.Controls.Primitives;
using CIRComm;
using CIRPub;
using CIRResources;
using WELVEMEX;

namespace Manager
{
    /// <summary>
    /// JobType.xaml 的交互逻辑
    /// </summary>
    public partial class JobType : Page
    {
        /// <summary>
        /// Assigned from Global.CIRData.DataContainer_JobType in the constructor; adds and removes
        /// below act on that container, not on the grid's copied collection.
        /// </summary>
        private CDataContainer_JobType mJobTypeContainer;

        /// <summary>
        /// 当前选中的控
        /// </summary>
        private CData_JobType mSelectedItem = null;

        /// <summary>
        /// Starts in view mode, but the constructor still assigns other explicitly so that the
        /// setter's side effects run.
        /// </summary>
        private EDealType mDealType = EDealType.other;

        /// <summary>
        /// Supplies the icon lists that LoadPicture turns into combo box items.
        /// </summary>
        private CJobPictureManger mCJobPictureManger = new CJobPictureManger();

        /// <summary>
        /// 操作类型
        /// </summary>
        private EDealType DealType
        {
            get { return mDealType; }
            // The field is written before the switch so that SelectionChanged, raised by the
            // SelectedIndex changes below, already sees the new mode when it decides whether Edit
            // and Delete are enabled.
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
                            // Remembers the row for the return to view mode; setting SelectedIndex
                            // to -1 then raises SelectionChanged when a row was selected, which
                            // sets mSelectedItem to null so SetData creates a new object.
                            tempDGIndex = dataGrid.SelectedIndex;
                            dataGrid.IsEnabled = false;
                            dataGrid.SelectedIndex = -1;
                        }
                        break;
                    case EDealType.other:
                        {
                            ReadonlyControl(true);
                            EnableOperate(false);

                            // EnableOperate(false) has just turned Edit and Delete on; with no
                            // selected row they are turned off again.
                            if (null == mSelectedItem)
                            {
                                btnEdit.IsEnabled = false;
                                btnDel.IsEnabled = false;
                            }

                            dataGrid.IsEnabled = true;
                            // Index into the grid's current list; after a save LoadUI has rebuilt
                            // that list, so this picks whatever row now sits at the remembered
                            // position, or none for -1.
                            dataGrid.SelectedIndex = tempDGIndex;
                            LoadData();
                        }
                        break;
                    case EDealType.edit:
                        {
                            ReadonlyControl(false);
                            EnableOperate(true);
                            // Edit keeps the current row selected while the grid is disabled, so
                            // mSelectedItem stays the object that SetData overwrites in place.
                            tempDGIndex = dataGrid.SelectedIndex;
                            dataGrid.IsEnabled = false;
                            dataGrid.SelectedIndex = tempDGIndex;
                        }
                        break;
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// 界面控件重置
        /// </summary>
        private void ClearControl()
        {
            txtDefaultExpPara.Text = string.Empty;
            txtDefaultPara.Text = string.Empty;
            txtErrorV.Text = string.Empty;
            txtFailedV.Text = string.Empty;
            txtIgnoreerV.Text = string.Empty;
            txtPlugName.Text = string.Empty;
            txtStopPlugin.Text = string.Empty;
            txtSuccessV.Text = string.Empty;
            txtTypeName.Text = string.Empty;
            txtDescription.Text = string.Empty;
            cboRelaPicture.SelectedIndex = 0;
            cboTreePicture.SelectedIndex = 0;
        }
        /// <summary>
        /// 控件内容只读设置
        /// </summary>
        /// <param name="isenable"></param>
        private void ReadonlyControl(bool isenable)
        {
            // The parameter means read-only: true locks every text box and disables the two combo
            // boxes, false unlocks them all.
            txtDefaultExpPara.IsReadOnly = isenable;
            txtDefaultPara.IsReadOnly = isenable;
            txtErrorV.IsReadOnly = isenable;
            txtFailedV.IsReadOnly = isenable;
            txtIgnoreerV.IsReadOnly = isenable;
            txtPlugName.IsReadOnly = isenable;
            txtStopPlugin.IsReadOnly = isenable;
            txtSuccessV.IsReadOnly = isenable;
            txtTypeName.IsReadOnly = isenable;
            txtDescription.IsReadOnly = isenable;
            cboRelaPicture.IsEnabled = !isenable;
            cboTreePicture.IsEnabled = !isenable;

        }
        /// <summary>
        /// 按钮控件是否可用
        /// </summary>
        /// <param name="isenable"></param>
        private void EnableOperate(bool isenable)
        {
            // The two button groups are always opposite: true enables only Save and Cancel, false
            // enables only New, Delete and Edit.
            btnNew.IsEnabled = !isenable;
            btnDel.IsEnabled = !isenable;
            btnEdit.IsEnabled = !isenable;
            btnSave.IsEnabled = isenable;
            btnCancel.IsEnabled = isenable;
        }
        /// <summary>
        /// 当前选中内容装入到界面控件中
        /// </summary>
        private void LoadData()
        {
            // With no selection the form keeps whatever it last showed; the add path clears it
            // itself through ClearControl.
            if (null == mSelectedItem)
            {
                btnEdit.IsEnabled = false;
                btnDel.IsEnabled = false;
                return;
            }
            txtDefaultExpPara.Text = mSelectedItem.DefaultExpPara;
            txtDefaultPara.Text = mSelectedItem.DefaultPara;
            txtErrorV.Text = mSelectedItem.ErrorV;
            txtFailedV.Text = mSelectedItem.FailedV;
            txtIgnoreerV.Text = mSelectedItem.IgnoreerV;
            txtPlugName.Text = mSelectedItem.PlugName;
            txtStopPlugin.Text = mSelectedItem.StopPlugin;
            txtSuccessV.Text = mSelectedItem.SuccessV;
            txtTypeName.Text = mSelectedItem.TypeName;
            txtDescription.Text = mSelectedItem.Description;
            // Matches combo items by the Tag that LoadPicture set to the icon name; if no tag
            // matches, the combo keeps its previous selection.
            foreach (ComboBoxItem i in cboRelaPicture.Items)
            {
                if (i.Tag.ToString() == mSelectedItem.RelaPicName)
                {
                    i.IsSelected = true;
                    break;
                }
            }
            foreach (ComboBoxItem i in cboTreePicture.Items)
            {
                if (i.Tag.ToString() == mSelectedItem.TreePicName)
                {
                    i.IsSelected = true;
                    break;
                }
            }
        }
        /// <summary>
        /// 录入的内容设置到对应变量中
        /// </summary>
        private void SetData()
        {

            // In add mode a new object is always created, ignoring any selection; in edit mode the
            // selected object is overwritten in place, which is why OnSave snapshots it first.
            if (DealType == EDealType.add)
            {
                mSelectedItem = new CData_JobType();
            }
            else
            {
                if (null == mSelectedItem)
                {
                    return;
                }
            }
            mSelectedItem.DefaultExpPara = txtDefaultExpPara.Text;
            mSelectedItem.DefaultPara = txtDefaultPara.Text;
            mSelectedItem.ErrorV = txtErrorV.Text;
            mSelectedItem.FailedV = txtFailedV.Text;
            mSelectedItem.IgnoreerV = txtIgnoreerV.Text;
            mSelectedItem.PlugName = txtPlugName.Text;
            mSelectedItem.StopPlugin = txtStopPlugin.Text;
            mSelectedItem.SuccessV = txtSuccessV.Text;
            mSelectedItem.TypeName = txtTypeName.Text;
            mSelectedItem.Description = txtDescription.Text;
            // Precondition: both combos have a selected ComboBoxItem, which OnSave checks before
            // calling this.
            mSelectedItem.RelaPicName = (cboRelaPicture.SelectedItem as ComboBoxItem).Tag.ToString();
            mSelectedItem.TreePicName = (cboTreePicture.SelectedItem as ComboBoxItem).Tag.ToString();
     
        }
        /// <summary>
        /// 初始化界面内容
        /// </summary>
        private void LoadUI()
        {
            LoadPicture(JobPicType.RelationPic);
            LoadPicture(JobPicType.TreePicture);
            // The five built-in type names are hidden from the grid but stay in the container; the
            // grid binds to a new ObservableCollection, so container changes only show after
            // LoadUI runs again.
            ObservableCollection<CData_JobType> displayList = new ObservableCollection<CData_JobType>(mJobTypeContainer.List.FindAll(c => { return c.TypeName != "begin" && c.TypeName != "end" && c.TypeName != "include" && c.TypeName != "flow" && c.TypeName != "nulljob"; }));
            dataGrid.DataContext = displayList;
            LoadData();
        }
        /// <summary>
        /// 将图片装入到选择框中
        /// </summary>
        /// <param name="picType"></param>
        private void LoadPicture(JobPicType picType)
        {
            // The matching combo is emptied first so that repeated LoadUI calls do not duplicate
            // its items.
            switch (picType)
            {
                case JobPicType.RelationPic:
                    cboRelaPicture.Items.Clear();
                    break;
                case JobPicType.TreePicture:
                    cboTreePicture.Items.Clear();
                    break;
                default:
                    break;
            }
            List<CJobPicture> list = mCJobPictureManger.GetImageList(picType);
            foreach (CJobPicture i in list)
            {
                ComboBoxItem item = new ComboBoxItem();
                item.Height = 40;
                Grid grid = new Grid();
                grid.ColumnDefinitions.Add(new ColumnDefinition());
                grid.ColumnDefinitions.Add(new ColumnDefinition());
                Image img = new Image();
                // Relation icons are shown at 32x32 and tree icons at 16x16, each to the left of
                // its name in a two-column grid.
                if (picType == JobPicType.RelationPic)
                {
                    img.Width = 32;
                    img.Height = 32;
                }
                else
                {
                    img.Width = 16;
                    img.Height = 16;
                }
                img.Source = i.BitImage;
                img.VerticalAlignment = VerticalAlignment.Center;
                Grid.SetRow(img, 0);
                Grid.SetColumn(img, 0);
                grid.Children.Add(img);

                Label lbl = new Label();
                lbl.Height = 32;
                lbl.Content = i.Name;
                lbl.VerticalAlignment = VerticalAlignment.Center;
                lbl.VerticalContentAlignment = VerticalAlignment.Center;
                Grid.SetRow(lbl, 0);
                Grid.SetColumn(lbl, 1);
                grid.Children.Add(lbl);

                // The Tag, not the displayed grid, carries the icon name that LoadData matches and
                // SetData stores.
                item.Tag = i.Name;
                item.Content = grid;
                switch (picType)
                {
                    case JobPicType.RelationPic:
                        cboRelaPicture.Items.Add(item);
                        break;
                    case JobPicType.TreePicture:
                        cboTreePicture.Items.Add(item);
                        break;
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// 更新后台
        /// </summary>
        private bool UpdateServer()
        {
            // Sends the entire ParCTLConfig as XML, not only the job type being changed; emname is
            // left empty for this call.
            CommInfo.mSendInfo8001.emname = "";
            CommInfo.mSendInfo8001.ctlconfxml = Global.CIRData.ParCTLConfig.ConvertToXml();
            Commands.CMAUpdateCommand.Run();
            //调用8001
            if (CommInfo.mRecvInfo8001.XYM == ERetCode.success)
            {
                // On success the configuration is rebuilt from the same XML string that was sent.
                Global.CIRData.ParCTLConfig.ConvertFromXML(CommInfo.mSendInfo8001.ctlconfxml);
                return true;
            }
            else
            {
                CIRMessageBox.ShowError(string.Format("更新后台失败,原因:{0}", CommInfo.mRecvInfo8001.retmsg));
                return false;
            }
        }
        /// <summary>
        /// 对新增和修改内容的保存
        /// </summary>
        private bool OnSave()
        {
            // Checks run in this order: valid name, unique name, relation icon, tree icon; the
            // first failure shows an alert and nothing is changed.
            if (!txtTypeName.IsValidInput)
            {
                CIRMessageBox.ShowAlert(txtTypeName.ErrorMessage);
                return false;
            }
            // The lookup uses the trimmed name; a match that is the object being edited is
            // allowed, while in add mode mSelectedItem is null, so any existing match counts as a
            // duplicate.
            CData_JobType tmpMeta = mJobTypeContainer.GetByName(txtTypeName.Text.Trim());
            if (null != tmpMeta)
            {
                if (tmpMeta != mSelectedItem)
                {
                    CIRMessageBox.ShowAlert("该任务类型已重复.请重新输入");
                    txtTypeName.IsValidInput = false;
                    return false;
                }
            }
            if (null == cboRelaPicture.SelectedItem)
            {
                CIRMessageBox.ShowAlert("请选择图结点图标");
                return false;
            }
            if (null == cboTreePicture.SelectedItem)
            {
                CIRMessageBox.ShowAlert("请选择树结点图标");
                return false;
            }
            //备份
            string DefaultExpPara = string.Empty;
            // Snapshot of every property of the selected item, taken before SetData overwrites it;
            // in add mode there is normally no selection, so these keep their empty defaults and
            // the restore below never uses them.
            string DefaultPara = string.Empty;
            string Description = string.Empty;
            string ErrorV = string.Empty;
            string FailedV = string.Empty;
            string IgnoreerV = string.Empty;
            string JX = string.Empty;
            CIRData.CDataContainer_JobType Parent = null;
            string PlugName = string.Empty;
            string RelaPicName = string.Empty;
            System.Windows.Media.ImageSource RelationICONSource = null;
            string StopPlugin = string.Empty;
            string SuccessV = string.Empty;
            System.Windows.Media.ImageSource TreeICONSource = null;
            string TreePicName = string.Empty;
            int TypeID = 0;
            string TypeName = string.Empty;
            if (null != mSelectedItem)
            {
                DefaultExpPara = mSelectedItem.DefaultExpPara;
                DefaultPara = mSelectedItem.DefaultPara;
                Description = mSelectedItem.Description;
                ErrorV = mSelectedItem.ErrorV;
                FailedV = mSelectedItem.FailedV;
                IgnoreerV = mSelectedItem.IgnoreerV;
                JX = mSelectedItem.JX;
                Parent = mSelectedItem.Parent;
                PlugName = mSelectedItem.PlugName;
                RelaPicName = mSelectedItem.RelaPicName;
                RelationICONSource = mSelectedItem.RelationICONSource;
                StopPlugin = mSelectedItem.StopPlugin;
                SuccessV = mSelectedItem.SuccessV;
                TreeICONSource = mSelectedItem.TreeICONSource;
                TreePicName = mSelectedItem.TreePicName;
                TypeID = mSelectedItem.TypeID;
                TypeName = mSelectedItem.TypeName;
            }
            SetData();
            // Edit mode with no selected row leaves SetData without an object, so nothing is
            // saved.
            if (null == mSelectedItem)
            {
                return false;
            }
            //绑定表单
            if (DealType == EDealType.add)
            {
                // The new item joins the container before the server call; the finally block below
                // removes it again if the push does not succeed.
                mJobTypeContainer.Add(mSelectedItem);
            }
           
            //绑定后台
            try
            {
                bool updated = false;
                // The finally runs on a false result and on an exception alike, so the container
                // is rolled back in both cases; an exception then also reaches the outer catch.
                // For example, renaming type A to B and having UpdateServer throw leaves the item
                // named A, shows the error and returns false, so Button_Click stays in edit mode.
                try
                {
                    updated = UpdateServer();
                }
                finally
                {
                    if (!updated)
                    {
                        //恢复
                        if (DealType == EDealType.add)
                        {
                            mJobTypeContainer.List.Remove(mSelectedItem);
                        }
                        // Edit rollback writes back every snapshotted property, including TypeID,
                        // Parent, JX and the icon sources, which the form itself never changes.
                        if (DealType == EDealType.edit)
                        {
                            mSelectedItem.DefaultExpPara = DefaultExpPara;
                            mSelectedItem.DefaultPara = DefaultPara;
                            mSelectedItem.Description = Description;
                            mSelectedItem.ErrorV = ErrorV;
                            mSelectedItem.FailedV = FailedV;
                            mSelectedItem.IgnoreerV = IgnoreerV;
                            mSelectedItem.JX = JX;
                            mSelectedItem.Parent = Parent;
                            mSelectedItem.PlugName = PlugName;
                            mSelectedItem.RelaPicName = RelaPicName;
                            mSelectedItem.RelationICONSource = RelationICONSource;
                            mSelectedItem.StopPlugin = StopPlugin;
                            mSelectedItem.SuccessV = SuccessV;
                            mSelectedItem.TreeICONSource = TreeICONSource;
                            mSelectedItem.TreePicName = TreePicName;
                            mSelectedItem.TypeID = TypeID;
                            mSelectedItem.TypeName = TypeName;
                        }
                  
                    }
                }
            }
            catch (Exception e)
            {
                CIRMessageBox.ShowError(string.Format("更新后台失败,原因:{0}", e.Message));
                return false;
            }


            // Rebuilds the grid and icon lists so the saved change appears; Button_Click then sets
            // view mode, which reselects the remembered row.
            LoadUI();
            return true;
        }
        /// <summary>
        /// 对记录删除操作
        /// </summary>
        private bool OnDelete()
        {
            if (null == mSelectedItem)
            {
                CIRMessageBox.ShowInfo("请选择需要删除的内容");
                return false;
            }
            if (CIRMessageBox.ShowConfirm("确认删除吗?") == MessageBoxResult.Yes)
            {
                //绑定表单
                mJobTypeContainer.List.Remove(mSelectedItem);
                //绑定后台
                try
                {
                    // The row was removed before this push; it is put back through the container's
                    // Add when the push returns false or throws.
                    if (!UpdateServer())
                    {
                        //恢复
                        mJobTypeContainer.Add(mSelectedItem);
                    }
                }
                catch (Exception e)
                {
                    mJobTypeContainer.Add(mSelectedItem);
                    CIRMessageBox.ShowError(string.Format("更新后台失败,原因:{0}", e.Message));
                    return false;
                }

                // ClearControl comes after LoadUI so the form ends empty, whatever LoadData inside
                // LoadUI filled in.
                LoadUI();
                ClearControl();
                return true;
            }
            return false;
        }
        /// <summary>
        /// Button_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Each button is told apart by its Tag string; save and del only return to view mode
            // when they report success, so a rejected save keeps the form open with its entries.
            CIRButton me = sender as CIRButton;
            switch (me.Tag.ToString())
            {
                case "add":
                    DealType = EDealType.add;
                    break;
                case "del":
                    if (OnDelete())
                    {
                        DealType = EDealType.other;
                    }
                    break;
                case "edit":
                    DealType = EDealType.edit;
                    break;
                case "save":
                    if (OnSave())
                    {
                        DealType = EDealType.other;
                    }
                    break;
                case "cancel":
                    DealType = EDealType.other;
                    break;
                default:
                    break;
            }
        }

        private void dataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Also raised by the SelectedIndex changes in the DealType setter and the constructor,
            // so the grid selection alone decides which item the form shows and edits.
            mSelectedItem = dataGrid.SelectedItem as CData_JobType;
            if (null != mSelectedItem && DealType == EDealType.other)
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

      
        /// <summary>
        /// Grid position kept from entering add or edit until the return to view mode; -1 means no
        /// row.
        /// </summary>
        private int tempDGIndex = -1;

        public JobType()
        {
            // The container must be fetched before LoadUI, which filters it; DealType is set after
            // LoadUI so the combos are filled, and selecting row 0 last raises SelectionChanged in
            // view mode, enabling Edit and Delete when the grid has a row.
            InitializeComponent();
            btnNew.MECommonICON = ECommonICON.BMNewItem;
            btnDel.MECommonICON = ECommonICON.BMDelelteItem;
            btnEdit.MECommonICON = ECommonICON.BMEditItem;
            btnSave.MECommonICON = ECommonICON.BMSaveItem;
            btnCancel.MECommonICON = ECommonICON.BMCancelItem;
            mJobTypeContainer = Global.CIRData.DataContainer_JobType;
            LoadUI();
            DealType = EDealType.other;
            dataGrid.SelectedIndex = 0;

        }
    }
}
