/*
 * Shows one job's attributes in text boxes and closes its host window on a button click. Setting
 * DataJob copies the job's fields into the boxes.
 */
using System.Windows;
using System.Windows.Controls;
using CIRData;

namespace Monitor.UI
{
    /// <summary>
    /// UserControlBaseAttribute.xaml 的交互逻辑
    /// </summary>
    public partial class UserControlBaseAttribute : UserControl
    {
        private CData_Job mDataJob;
        public CData_Job DataJob
        {
            set
            {
                // The field is set before LoadData runs because LoadData reads it, not the
                // incoming value.
                mDataJob = value;
                // Boxes are filled once per assignment, so later edits to the same job object
                // appear only after DataJob is set again.
                LoadData();
            }
        }

        public UserControlBaseAttribute()
        {
            InitializeComponent();
        }

        private void LoadData()
        {
            textJobName.Text = mDataJob.Name;
            textFlowName.Text = mDataJob.FlowName;
            textModuName.Text = mDataJob.ModulName;
            textProName.Text = mDataJob.ProgName;
            textEnvPara.Text = mDataJob.ExpPara.value;
            textRunPara.Text = mDataJob.Para.value;
            textJobType.Text = mDataJob.TypeName;
            textRunAgent.Text = mDataJob.AgentID.value;
            textMonFlag.Text = mDataJob.MoniTitle.value;
            textJobDesc.Text = mDataJob.Desc;
        }

        private void CIRButton_Click(object sender, RoutedEventArgs e)
        {
            // Closes whichever window currently contains this control.
            Window.GetWindow(this).Close();
        }
    }
}
