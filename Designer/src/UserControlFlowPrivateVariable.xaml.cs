/*
 * WPF panel for editing a flow's private variables. A grid lists the flow's parameters, and an
 * edit panel (name, value, type, encryption) plus two button bars let the user add, edit or delete
 * rows. editState records whether Save means add or modify. Changes touch only the grid's ShowList
 * and raise GridChanged through OnGridChanged. They reach the flow's DataContainer_FlowPara only
 * when IsSave is set to true. The variable named "sysdate" cannot be added, changed or deleted
 * here.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using CIRData;
using CIRPub;
using WELVEMEX;

namespace Designer
{
    /// <summary>
    /// UserControlFlowPrivateVariable.xaml 的交互逻辑
    /// </summary>
    public partial class UserControlFlowPrivateVariable : UserControl
    {
        /// <summary>
        /// 0 after Add is pressed and 1 after Edit. btnSave uses it to choose Add or Modify, and
        /// SetControlEnabled uses 1 to keep an encrypted variable's encryption combo locked.
        /// </summary>
        private int editState;
        private CData_Flow mDataFlow;
        /// <summary>
        /// Set by OnGridChanged; cleared whenever IsSave is assigned.
        /// </summary>
        private bool mIsChanged;
        private bool mIsReadOnly;

        public UserControlFlowPrivateVariable(CData_Flow flow)
        {
            InitializeComponent();
            mDataFlow = flow;
            mVariableGrid.DataContainer_Para = flow.DataContainer_FlowPara;
            mVariableGrid.VarialbeTableGrid.SelectionChanged += VarialbeTableGrid_SelectionChanged;
            // The handler is attached before this assignment, so the first selection goes through
            // VarialbeTableGrid_SelectionChanged and fills the edit panel.
            mVariableGrid.VarialbeTableGrid.SelectedIndex = 0;

            textBoxParaName.MaxLines = 1;
            // Input lengths are capped at the parameter field sizes.
            textBoxParaName.MaxLength = CIRParaFieldLen.M_FLEN_PARA_Name;
            textBoxParaValue.MaxLines = 1;
            textBoxParaValue.MaxLength = CIRParaFieldLen.M_FLEN_PARA_Value;
        }

        public event EventHandler GridChanged;

        public bool IsChanged
        { get { return mIsChanged; } set { mIsChanged = value; } }

        /// <summary>
        /// Write-only. Any assignment clears the changed flag. False stops there, leaving the flow
        /// as it was while the grid keeps its edits. True rebuilds the flow's list from the grid.
        /// For example, a grid holding three rows leaves the container with exactly those three
        /// copies, each carrying name, type, value and encryption.
        /// </summary>
        public bool IsSave
        {
            set
            {
                mIsChanged = false;
                if (value == false)
                    return;

                // Clearing first ensures rows deleted in the grid do not survive in the flow.
                mDataFlow.DataContainer_FlowPara.List.Clear();
                for (int i = 0; i < mVariableGrid.ShowList.Count; i++)
                {
                    // 保存流程节点变量
                    StructPara para = new StructPara();
                    para.ParaName = mVariableGrid.ShowList[i].ParaName;
                    para.ParaType = mVariableGrid.ShowList[i].Type;
                    para.ParaValue = mVariableGrid.ShowList[i].ParaValue;
                    para.IsEncryption = mVariableGrid.ShowList[i].IsEncryption;
                    mDataFlow.DataContainer_FlowPara.Add(para);
                }
            }
        }

        public bool IsReadOnly
        {
            get { return mIsReadOnly; }
            // Read-only disables the buttons and the panel. Editable mode enables the buttons but
            // keeps the panel disabled until Add or Edit is pressed.
            set
            {
                mIsReadOnly = value;
                if (value)
                {
                    SetButtonEnabled(false);
                    SetControlEnabled(false);
                }
                else
                {
                    SetButtonEnabled(true);
                    SetControlEnabled(false);
                }
            }
        }

        private void SetButtonEnabled(bool temp)
        {
            btnAdd.IsEnabled = temp;
            btnEdit.IsEnabled = temp;
            btnDelete.IsEnabled = temp;
        }

        /// <summary>
        /// Even when enabling, the encryption combo stays off while an encrypted row is selected in
        /// edit mode. This means an encrypted variable cannot be switched back to unencrypted. In
        /// add mode (editState 0) the selected row does not matter.
        /// </summary>
        private void SetControlEnabled(bool temp)
        {
            textBoxParaName.IsEnabled = temp;
            textBoxParaValue.IsEnabled = temp;
            comboBoxType.IsEnabled = temp;
            comboBoxEncy.IsEnabled = temp;

            if (mVariableGrid.VarialbeTableGrid.SelectedItem is CData_Para)
            {
                CData_Para var = mVariableGrid.VarialbeTableGrid.SelectedItem as CData_Para;
                if (var.IsEncryption && editState == 1)
                {
                    // 加密，编辑，编辑控件不可用
                    comboBoxEncy.IsEnabled = false;
                }
            }
        }

        private StructPara ConvertDataFromEditPanle()
        {
            StructPara para = new StructPara();
            // Both fields are trimmed, so whitespace-only input becomes empty and is rejected by
            // the empty checks in Add and Modify.
            para.ParaName = textBoxParaName.Text.Trim();
            para.ParaValue = textBoxParaValue.Text.Trim();

            // Combo index 0 maps to comm and index 1 maps to date, matching the order of the
            // items in the XAML.
            if (comboBoxType.SelectedIndex == 0)
                para.ParaType = ParaType.comm;
            else
                para.ParaType = ParaType.date;

            // Encryption index 0 means not encrypted and any other index means encrypted, the same
            // mapping ConvertDataToEditPanle writes back.
            if (comboBoxEncy.SelectedIndex == 0)
                para.IsEncryption = false;
            else
                para.IsEncryption = true;

            return para;
        }

        private void ConvertDataToEditPanle(CData_Para data)
        {
            textBoxParaName.Text = data.ParaName;
            textBoxParaValue.Text = data.ValueShowDesc;

            if (data.Type == ParaType.comm)
                comboBoxType.SelectedIndex = 0;
            else
                comboBoxType.SelectedIndex = 1;

            // An encrypted row also disables the combo. Because of that, the encryption
            // confirmation in Add and Modify, which needs the combo enabled, is not asked again.
            if (data.IsEncryption)
            {
                comboBoxEncy.SelectedIndex = 1;
                comboBoxEncy.IsEnabled = false;
            }
            else
                comboBoxEncy.SelectedIndex = 0;
        }

        private void ClearEditPanel()
        {
            textBoxParaName.Text = string.Empty;
            textBoxParaValue.Text = string.Empty;
            // Index 0 in both combos means comm type and not encrypted.
            comboBoxType.SelectedIndex = 0;
            comboBoxEncy.SelectedIndex = 0;
        }

        private void OnGridChanged()
        {
            // Called only after the grid reports a successful add, delete or modify.
            mIsChanged = true;

            if (GridChanged != null)
            { GridChanged(this, EventArgs.Empty); }
        }

        private void Add()
        {
            // The warning appears only when "是" is chosen on an enabled combo, that is, when
            // encryption is being newly chosen. Answering No returns before any validation and
            // leaves the panel in edit mode.
            if ((comboBoxEncy.SelectedItem as CIRComboBoxItem).Content.ToString() == "是"
                && comboBoxEncy.IsEnabled == true)
            {
                var qur = CIRMessageBox.ShowConfirm("若是保存为加密状态,则这个变量以后就不能更改为未加密状态!");
                if (qur == MessageBoxResult.No)
                    return;
            }

            StructPara para = ConvertDataFromEditPanle();

            if (string.IsNullOrEmpty(para.ParaName))
            {
                CIRMessageBox.ShowAlert("参数名称不能为空");
                return;
            }

            // An exact, case-sensitive match on the trimmed name.
            if (para.ParaName == "sysdate")
            {
                CIRMessageBox.ShowAlert("不能添加'sysdate'参数");
                return;
            }

            if (string.IsNullOrEmpty(para.ParaValue))
            {
                CIRMessageBox.ShowAlert("参数值不能为空");
                return;
            }

            // The grid returns false for a duplicate name. The validation failures above return
            // early and keep edit mode, but from here the panel goes back to view mode whether or
            // not the add succeeded.
            if (mVariableGrid.Add(para) == false)
                CIRMessageBox.ShowAlert("参数名重复");
            else
                OnGridChanged();

            // 界面初始化
            SetControlEnabled(false);
            addAndEdit.Visibility = Visibility.Visible;
            saveAndCancel.Visibility = Visibility.Hidden;
        }

        private void Delete()
        {
            // Delete acts on the grid selection directly, without a confirmation and regardless of
            // editState.
            CData_Para para = mVariableGrid.VarialbeTableGrid.SelectedItem as CData_Para;
            if (para == null)
            {
                CIRMessageBox.ShowAlert("无选择数据删除");
                return;
            }

            if (para.ParaName == "sysdate")
            {
                CIRMessageBox.ShowAlert("不能删除'sysdate'参数");
                return;
            }

            if (mVariableGrid.Delete(para.ParaName))
                OnGridChanged();
        }

        private void Modify()
        {
            if ((comboBoxEncy.SelectedItem as CIRComboBoxItem).Content.ToString() == "是"
                && comboBoxEncy.IsEnabled == true)
            {
                var qur = CIRMessageBox.ShowConfirm("若是保存为加密状态,则这个变量以后就不能更改为未加密状态!");
                if (qur == MessageBoxResult.No)
                    return;
            }

            // The sysdate check applies to the selected row's current name. The new values come
            // from the panel below.
            CData_Para para = mVariableGrid.VarialbeTableGrid.SelectedItem as CData_Para;
            if (para == null)
            {
                CIRMessageBox.ShowAlert("无选择数据修改");
                return;
            }

            if (para.ParaName == "sysdate")
            {
                CIRMessageBox.ShowAlert("不能修改'sysdate'参数");
                return;
            }

            StructPara structPara = ConvertDataFromEditPanle();
            if (string.IsNullOrEmpty(structPara.ParaName))
            {
                CIRMessageBox.ShowAlert("参数名称不能为空");
                return;
            }

            if (string.IsNullOrEmpty(structPara.ParaValue))
            {
                CIRMessageBox.ShowAlert("参数值不能为空");
                return;
            }

            // False means the grid rejected the change because the new name collides with another
            // row.
            if (mVariableGrid.Modify(para, structPara) == false)
                CIRMessageBox.ShowAlert("修改参数名称重复");
            else
                OnGridChanged();

            // 界面初始化
            SetControlEnabled(false);
            addAndEdit.Visibility = Visibility.Visible;
            saveAndCancel.Visibility = Visibility.Hidden;
        }

        // 按钮事件
        private void btnClick(object sender, RoutedEventArgs e)
        {
            // Every button routes here and is told apart by its Name. The two bars addAndEdit and
            // saveAndCancel are swapped so that only the bar for the current mode is visible.
            CIRButton eventbtn = sender as CIRButton;
            switch (eventbtn.Name)
            {
                case "btnAdd":
                    editState = 0;    // 添加
                    ClearEditPanel();
                    // 界面初始化
                    SetControlEnabled(true);
                    addAndEdit.Visibility = Visibility.Hidden;
                    saveAndCancel.Visibility = Visibility.Visible;
                    break;
                case "btnEdit":
                    editState = 1;    // 编辑
                    // With no row selected, the panel keeps whatever it last showed.
                    if (mVariableGrid.VarialbeTableGrid.SelectedItem is CData_Para)
                        ConvertDataToEditPanle(mVariableGrid.VarialbeTableGrid.SelectedItem as CData_Para);

                    // 界面初始化
                    SetControlEnabled(true);
                    addAndEdit.Visibility = Visibility.Hidden;
                    saveAndCancel.Visibility = Visibility.Visible;
                    break;
                case "btnDelete":
                    Delete();
                    break;
                case "btnSave":
                    if (editState == 0) Add();
                    else Modify();
                    break;
                case "btnCancel":
                    // Cancel reloads the panel from the selected row, discarding typed text. The
                    // grid itself is not touched.
                    if (mVariableGrid.VarialbeTableGrid.SelectedItem is CData_Para)
                        ConvertDataToEditPanle(mVariableGrid.VarialbeTableGrid.SelectedItem as CData_Para);

                    // 界面初始化
                    SetControlEnabled(false);
                    addAndEdit.Visibility = Visibility.Visible;
                    saveAndCancel.Visibility = Visibility.Hidden;
                    break;
            }
        }

        // 选择第几个参数
        private void VarialbeTableGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // For the sysdate row in editable mode, only Add stays enabled. Other rows get all
            // three buttons unless read-only. The panel is always disabled here before it is
            // filled from the row, so a selection change also ends any add or edit in progress.
            if (mVariableGrid.VarialbeTableGrid.SelectedItem is CData_Para)
            {
                CData_Para var = mVariableGrid.VarialbeTableGrid.SelectedItem as CData_Para;
                if (var.ParaName == "sysdate")
                {
                    if (IsReadOnly == true)
                    {
                        SetButtonEnabled(false);
                        SetControlEnabled(false);
                    }
                    else
                    {
                        // 其它按钮都不可用，只可以添加
                        SetButtonEnabled(false);
                        SetControlEnabled(false);
                        // SetButtonEnabled(false) turned Add off too, so it is re-enabled on its
                        // own.
                        btnAdd.IsEnabled = true;
                    }
                }
                else
                {
                    if (IsReadOnly == true)
                    {
                        SetButtonEnabled(false);
                        SetControlEnabled(false);
                    }
                    else
                    {
                        SetButtonEnabled(true);
                        SetControlEnabled(false);
                    }
                }
                // 数据转换成面板的数据
                ConvertDataToEditPanle(var);
            }
        }
    }
}
