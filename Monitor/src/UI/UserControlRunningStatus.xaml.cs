/*
 * Read-only panel showing a job's running state, start and end times, result, run count, and
 * average and last cost times. It is filled once from the job given to the constructor, and its
 * button closes the window that hosts it.
 */
using System.Windows;
using System.Windows.Controls;

using WELVEMEX;
using CIRData;


namespace Monitor.UI
{
    /// <summary>
    /// UserControlRunningStatus.xaml 的交互逻辑
    /// </summary>
    public partial class UserControlRunningStatus : UserControl
    {
        private CData_Job mCDataJob;

        public UserControlRunningStatus(CData_Job mCDataJob)
        {
            InitializeComponent();
            this.mCDataJob = mCDataJob;
            // LoadData runs after InitializeComponent, because the text boxes it fills are created
            // there. Later changes to the job are not shown.
            LoadData();
        }

        /// <summary>
        /// Fills the boxes from the job's running values; the state shows its decoded name.
        /// </summary>
        private void LoadData()
        {
            // When RunState has no matching member in EJobRunStateDecode, ToString gives the
            // number itself.
            textBoxRunState.Text = ((Model.CData_JobMonitorHelper.EJobRunStateDecode)(int)mCDataJob.RunState).ToString();
            textBoxBeginTime.Text = mCDataJob.StartTime.ToString();
            textBoxEndTime.Text = mCDataJob.EndTime.ToString();
            textBoxResult.Text = mCDataJob.RunResult.ToString();
            textBoxRunCount.Text = mCDataJob.ReNum.ToString();
            textBoxAvgLostMinutes.Text = mCDataJob.AvgCostTime.ToString();
            textBoxPrvLostMinutes.Text = mCDataJob.LastCostTime.ToString();
        }

        private void CIRButton_Click(object sender, RoutedEventArgs e)
        {
            // This closes the whole hosting window, not just this control.
            Window.GetWindow(this).Close();
        }
    }
}
