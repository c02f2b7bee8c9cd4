/*
 * Edits the settings of existing control nodes. The grid and the node combo both show
 * Global.CIRData.DataContainer_CtlNode, and choosing a row copies that node's five numbers into
 * the boxes through mSelectedItem and LoadData. Edit unlocks the boxes. Save validates them,
 * writes them into the node through SetData, and sends the control config to the server with
 * UpdateServer, putting the old values back if the server refuses. The DealType setter switches
 * the page between browsing and editing, and tempDGIndex carries the grid row across the switch.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using CIRComm;
using CIRData;
using CIRPub;
using WELVEMEX;

namespace Manager.OptionPage
{
    public partial class ApplySet : Page
    {
        /// <summary>
        /// Starts as other without side effects, so the constructor assigns DealType again to run
        /// the setter.
        /// </summary>
        EDealType mDealType = EDealType.other;

        /// <summary>
        /// The setter reapplies every control state on each assignment, even when the mode does not
        /// change.
        /// </summary>
        private EDealType DealType
        {
            get { return mDealType; }
            set
            {
                mDealType = value;
                switch (mDealType)
                {
                    // The current row goes into tempDGIndex before the selection is cleared, so
                    // leaving the mode can return the grid to that row.
                    case EDealType.add:
                        ClearControl();
                        ReadonlyControl(false);
                        EnableOperate(true);
                        tempDGIndex = this.dataGrid.SelectedIndex;
                        this.dataGrid.IsEnabled = false;
                        this.dataGrid.SelectedIndex = -1;
                        break;
                    // Putting back the same index keeps the current row selected, so the boxes
                    // still show the node being edited while the grid is locked.
                    case EDealType.edit:
                        ReadonlyControl(false);
                        EnableOperate(true);
                        tempDGIndex = this.dataGrid.SelectedIndex;
                        this.dataGrid.IsEnabled = false;
                        this.dataGrid.SelectedIndex = tempDGIndex;
                        break;
                    // EnableOperate(false) turns Edit back on, so it is switched off again here
                    // when no node is selected. Restoring tempDGIndex reloads the row used before
                    // add or edit.
                    case EDealType.other:
                        ReadonlyControl(true);
                        EnableOperate(false);
                        if (mSelectedItem == null)
                        {
                            btnEdit.IsEnabled = false;
                        }
                        this.dataGrid.IsEnabled = true;
                        this.dataGrid.SelectedIndex = tempDGIndex;
                        break;
                    case EDealType.delete:
                        break;
                }
            }
        }

        /// <summary>
        /// Empties the five boxes and moves the node combo to its first entry.
        /// </summary>
        private void ClearControl()
        {
            this.txtErrRunInterval.Text = string.Empty;
            this.txtHisSaveDays.Text = string.Empty;
            this.txtLogSaveDays.Text = string.Empty;
            this.txtMaxLimit.Text = string.Empty;
            this.txtTimeInterval.Text = string.Empty;
            this.cboNodeName.SelectedIndex = 0;
        }

        /// <summary>
        /// True locks the boxes for browsing. The combo takes the opposite value, so a node can
        /// only be picked while editing.
        /// </summary>
        private void ReadonlyControl(bool isenable)
        {
            this.txtErrRunInterval.IsReadOnly = isenable;
            this.txtHisSaveDays.IsReadOnly = isenable;
            this.txtLogSaveDays.IsReadOnly = isenable;
            this.txtTimeInterval.IsReadOnly = isenable;
            this.txtMaxLimit.IsReadOnly = isenable;
            this.cboNodeName.IsEnabled = !isenable;
        }

        /// <summary>
        /// True means editing: only Save and Cancel are usable. False gives the reverse.
        /// </summary>
        private void EnableOperate(bool isenable)
        {
            this.btnNew.IsEnabled = !isenable;
            this.btnDel.IsEnabled = !isenable;
            this.btnEdit.IsEnabled = !isenable;
            this.btnSave.IsEnabled = isenable;
            this.btnCancel.IsEnabled = isenable;
        }

        /// <summary>
        /// With no node selected, the boxes keep whatever text they hold, and only Edit and Delete
        /// are switched off.
        /// </summary>
        private void LoadData()
        {
            if (mSelectedItem == null)
            {
                btnEdit.IsEnabled = false;
                btnDel.IsEnabled = false;
                return;
            }

            this.txtErrRunInterval.Text = mSelectedItem.ResetErrorInterval.ToString();
            this.txtHisSaveDays.Text = mSelectedItem.HisSaveDays.ToString();
            this.txtLogSaveDays.Text = mSelectedItem.LogSaveDays.ToString();
            this.txtTimeInterval.Text = mSelectedItem.ScanProcInterval.ToString();
            this.txtMaxLimit.Text = mSelectedItem.MaxLimit.ToString();
            // Selecting the same object in the combo lets SetData find this node again.
            this.cboNodeName.SelectedCIRItem = mSelectedItem;
        }

        /// <summary>
        /// Looks up the combo's node in the container list with ==. If it is not found,
        /// mSelectedItem becomes null and nothing is written, which OnSave checks.
        /// </summary>
        private void SetData()
        {
            mSelectedItem = mCtlNodeContainer.List.Find(c => c == (this.cboNodeName.SelectedCIRItem as CData_CtlNode));
            if (mSelectedItem == null)
            {
                return;
            }

            // int.Parse throws on empty or non-numeric text, so OnSave checks every box first.
            mSelectedItem.ResetErrorInterval = int.Parse(this.txtErrRunInterval.Text);
            mSelectedItem.HisSaveDays = int.Parse(this.txtHisSaveDays.Text);
            mSelectedItem.LogSaveDays = int.Parse(this.txtLogSaveDays.Text);
            mSelectedItem.ScanProcInterval = int.Parse(this.txtTimeInterval.Text);
            mSelectedItem.MaxLimit = int.Parse(this.txtMaxLimit.Text);
        }

        /// <summary>
        /// The same container object Global holds, so writes made through SetData change the shared
        /// node data directly.
        /// </summary>
        private CDataContainer_CtlNode mCtlNodeContainer;
        /// <summary>
        /// Shared by the grid handler, LoadData, SetData and OnSave; null when no row is selected.
        /// </summary>
        private CData_CtlNode mSelectedItem;

        public ApplySet()
        {
            InitializeComponent();
            btnNew.MECommonICON = CIRResources.ECommonICON.BMNewItem;
            btnDel.MECommonICON = CIRResources.ECommonICON.BMDelelteItem;
            btnEdit.MECommonICON = CIRResources.ECommonICON.BMEditItem;
            btnSave.MECommonICON = CIRResources.ECommonICON.BMSaveItem;
            btnCancel.MECommonICON = CIRResources.ECommonICON.BMCancelItem;

            // Must be set before LoadUI, which reads its List.
            mCtlNodeContainer = Global.CIRData.DataContainer_CtlNode;
            LoadUI();
            btnNew.Visibility = Visibility.Collapsed;
            btnDel.Visibility = Visibility.Collapsed;
            DealType = EDealType.other;
            
            // Selecting the first row raises dataGrid_SelectionChanged, which loads that node and
            // enables Edit.
            this.dataGrid.SelectedIndex = 0;
        }

        private void LoadUI()
        {
            // Rebinds the combo to the container's current list.
            this.cboNodeName.DataBindWithTitle(mCtlNodeContainer.List, "Name", "请选择平台结点");
            // The grid gets a new collection of the same node objects, so it reflects the
            // container only as of this call. OnSave calls this again to show saved values.
            ObservableCollection<CData_CtlNode> ctlNodeObserableCollection = new ObservableCollection<CData_CtlNode>(mCtlNodeContainer.List);
            dataGrid.DataContext = ctlNodeObserableCollection;
            LoadData();
        }

        /// <summary>
        /// Puts an empty emname and the XML of Global.CIRData.ParCTLConfig into the 8001 request,
        /// then runs the update command and reads the reply as soon as Run returns. On success,
        /// ParCTLConfig is rebuilt from the XML that was sent.
        /// </summary>
        private bool UpdateServer()
        {
            CommInfo.mSendInfo8001.emname = "";
            CommInfo.mSendInfo8001.ctlconfxml = Global.CIRData.ParCTLConfig.ConvertToXml();
            Commands.CMAUpdateCommand.Run();
            if (CommInfo.mRecvInfo8001.XYM == ERetCode.success)
            {
                Global.CIRData.ParCTLConfig.ConvertFromXML(CommInfo.mSendInfo8001.ctlconfxml);
                return true;
            }

            // SetData has already changed the node in memory; OnSave restores the previous values
            // after a failure here.
            CIRMessageBox.ShowError(string.Format("更新后台失败,原因:{0}", CommInfo.mRecvInfo8001.retmsg));
            return false;
        }

        /// <summary>
        /// Returns true only when every check passes and the server accepts. Button_Click leaves
        /// edit mode only on true, so after a failure the boxes stay editable.
        /// </summary>
        private bool OnSave()
        {
            if (this.cboNodeName.SelectedCIRItem == null)
            {
                CIRMessageBox.ShowAlert("请选择平台结点");
                return false;
            }
            // These checks run in box order, so only the first failing box's message is shown.
            if (!this.txtErrRunInterval.IsValidInput)
            {
                CIRMessageBox.ShowAlert(this.txtErrRunInterval.ErrorMessage);
                return false;
            }
            if (!this.txtHisSaveDays.IsValidInput)
            {
                CIRMessageBox.ShowAlert(this.txtHisSaveDays.ErrorMessage);
                return false;
            }
            if (!this.txtLogSaveDays.IsValidInput)
            {
                CIRMessageBox.ShowAlert(this.txtLogSaveDays.ErrorMessage);
                return false;
            }
            if (!this.txtTimeInterval.IsValidInput)
            {
                CIRMessageBox.ShowAlert(this.txtTimeInterval.ErrorMessage);
                return false;
            }
            // SetData parses every box as a number, so a box that does not parse is refused here.
            foreach (CIRTextBox box in new CIRTextBox[] { this.txtErrRunInterval, this.txtHisSaveDays, this.txtLogSaveDays, this.txtTimeInterval, this.txtMaxLimit })
            {
                int number;
                if (!int.TryParse(box.Text, out number))
                {
                    // Marks the box invalid before showing its message. For example, "12a" or an
                    // empty box stops the save here.
                    box.IsValidInput = false;
                    CIRMessageBox.ShowAlert(box.ErrorMessage);
                    return false;
                }
            }

            // The values before the edit, put back if the server refuses it.
            CData_CtlNode oldNode = this.cboNodeName.SelectedCIRItem as CData_CtlNode;
            // Copied as ints before SetData overwrites them. SetData finds this same object in the
            // list, so the rollback undoes its writes.
            int oldErr = oldNode.ResetErrorInterval;
            int oldHis = oldNode.HisSaveDays;
            int oldLog = oldNode.LogSaveDays;
            int oldScan = oldNode.ScanProcInterval;
            int oldMax = oldNode.MaxLimit;

            SetData();
            // Null when the combo's node is not in the container list, so nothing has been written
            // yet.
            if (mSelectedItem == null)
            {
                return false;
            }

            if (!UpdateServer())
            {
                oldNode.ResetErrorInterval = oldErr;
                oldNode.HisSaveDays = oldHis;
                oldNode.LogSaveDays = oldLog;
                oldNode.ScanProcInterval = oldScan;
                oldNode.MaxLimit = oldMax;
                return false;
            }

            LoadUI();
            return true;
        }

        private void Button_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            CIRButton btn = sender as CIRButton;
            // The branch is chosen by each button's Tag string.
            switch (btn.Tag.ToString())
            {
                case "add":
                    DealType = EDealType.add;
                    break;
                case "del":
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
                    // Setting the mode first restores the grid row from tempDGIndex. Reloading
                    // from that row then replaces any unsaved box text, so an unsaved 30 in
                    // HisSaveDays goes back to the stored value.
                    DealType = EDealType.other;
                    mSelectedItem = dataGrid.SelectedItem as CData_CtlNode;
                    LoadData();
                    break;
            }
        }

        /// <summary>
        /// Stays -1 until add or edit stores the row, so the first switch to other selects no row.
        /// </summary>
        private int tempDGIndex = -1;
        /// <summary>
        /// Edit is enabled only while browsing with a node selected. LoadData then fills the boxes
        /// or, with no node, switches off Edit and Delete.
        /// </summary>
        private void dataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            mSelectedItem = dataGrid.SelectedItem as CData_CtlNode;
            if (mSelectedItem != null && DealType == EDealType.other)
            {
                btnEdit.IsEnabled = true;
            }
            else
            {
                btnEdit.IsEnabled = false;
            }
            LoadData();
        }
    }
}
