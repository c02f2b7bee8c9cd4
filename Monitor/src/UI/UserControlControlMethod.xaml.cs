/*
 * Shows the control settings of one CData_Job. The constructor fills every field once from the
 * job. The button handlers on the Lean, Ostr and Period boxes open their editors as read-only
 * modal dialogs owned by the window hosting this control. Each editor receives the job and its
 * current string, with null replaced by an empty string, and this control writes nothing back to
 * the job.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using System.Windows.Markup;
using CIRData;
using WELVEMEX;
namespace Monitor.UI
{
    /// <summary>
    /// UserControlControlMethod.xaml 的交互逻辑
    /// </summary>
    public partial class UserControlControlMethod : UserControl
    {
        private CData_Job mCDataJob;
       
        public UserControlControlMethod(CData_Job mCDataJob)
        {
            InitializeComponent();
            // The parameter shadows the field, hence "this."; the job must be stored before
            // LoadData, which reads it and throws on a null job.
            this.mCDataJob = mCDataJob;
            LoadData();
        }
        private void LoadData()
        {
            checkBoxIsValid.IsChecked = mCDataJob.IsEnable;
            // With no parent job the parent-node box is left unchanged.
            if (mCDataJob.ParentJob != null)
            {
                textBoxParentNode.Text = mCDataJob.ParentJob.Name;
            }
            textBoxLean.Text = mCDataJob.Lean.value;
            textBoxOstr.Text = mCDataJob.Ostr.value;
            checkBoxIsPause.IsChecked = mCDataJob.IsPause;
            textBoxCirculCount.Text = mCDataJob.Cycle.value.ToString();
            comboBoxDateType.SelectedValue = mCDataJob.DateType.value;
            // The plan-type combo is selected by the job's IsPeriodEnb value, so an item is chosen
            // only when its selected value equals it.
            comboBoxPlanType.SelectedValue = mCDataJob.IsPeriodEnb;
            textBoxExpression.Text = mCDataJob.Period.value;
            textBoxRetryCount.Text = mCDataJob.MaxNum.value.ToString();
            // Only the exact value "Y" shows 是; "N", any other value, or null shows 否.
            if (mCDataJob.IgnoreErr.value != null)
            {
                if (mCDataJob.IgnoreErr.value == "Y")
                {
                    textBoxIgnoreCount.Text = "是";
                }
                else
                {
                    textBoxIgnoreCount.Text = "否";
                }
            }
            else 
            {
                textBoxIgnoreCount.Text = "否";
            
            }
            textBoxCustomStrategy.Text = mCDataJob.Condition.value;
        }

      

    
        /// <summary>
        /// Closes whichever window hosts this control; Window.GetWindow returns null when the
        /// control is not inside a window.
        /// </summary>
        private void CIRButton_Click(object sender, RoutedEventArgs e)
        {
            Window.GetWindow(this).Close();
        }

        private void textBoxExpression_ButtonClick(object sender, EventArgs e)
        {
            PeriodValueTran periodInfoTran = new PeriodValueTran();
            periodInfoTran.Job = mCDataJob;
            // A null period is passed as an empty string; ShowDialog blocks until the read-only
            // editor closes.
            periodInfoTran.PeriodInfo = mCDataJob.Period.value != null ? mCDataJob.Period.value : string.Empty;


            FormPeriodEdit periodEdit = new FormPeriodEdit(periodInfoTran);
            periodEdit.IsReadOnly = true;
            periodEdit.Owner = Window.GetWindow(this);
            periodEdit.ShowDialog();
        }

        private void textBoxLean_ButtonClick(object sender, EventArgs e)
        {
            LeanValueTran valueTran = new LeanValueTran();
            valueTran.Job = mCDataJob;
            // Same pattern as the period editor, but LeanEdit also receives Global.CIRData.
            valueTran.LeanInfo = mCDataJob.Lean.value != null ? mCDataJob.Lean.value : string.Empty;


            LeanEdit leanEdit = new LeanEdit(Global.CIRData, valueTran);
            leanEdit.IsReadOnly = true;
            leanEdit.Owner = Window.GetWindow(this);
            leanEdit.ShowDialog();
        }

        private void textBoxOstr_ButtonClick(object sender, EventArgs e)
        {
            OstrValueTran valueTran = new OstrValueTran();
            valueTran.Job = mCDataJob;
            valueTran.OstrInfo = mCDataJob.Ostr.value != null ? mCDataJob.Ostr.value : string.Empty;


            OstrEdit ostrEdit = new OstrEdit(Global.CIRData, valueTran);
            ostrEdit.IsReadOnly = true;
            ostrEdit.Owner = Window.GetWindow(this);
            ostrEdit.ShowDialog();
        }
      
      
    }
}
