/*
 * Shows a modal job log dialog for the job the base class finds in the MDI window; a null job
 * shows nothing.
 */
using CIRData;
using Monitor.UI;

namespace Monitor
{
    public class ShowJobLogCommand : Monitor.Control.MdiJobCommandBase
    {
        protected override void RunWithReport()
        {
            CData_Job mJob = GetJobFromMdi();
            if (mJob != null)
            {
                JobLogDialogWindow mDialog = new JobLogDialogWindow(mJob);
                mDialog.ShowDialog();
            }
        }
    }
}
