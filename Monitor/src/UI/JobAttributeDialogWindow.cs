/*
 * Builds a dialog for one job whose whole content is a three-tab control, each tab holding a user
 * control handed the same CData_Job. The constructor stores the job, fixes the size at 640 by 520
 * and only then calls InitContext, because every tab content reads mCDataJob.
 */
using System.Windows;
using System.Windows.Controls;
using CIRData;
using WELVEMEX;

namespace Monitor.UI
{
    /// <summary>
    /// 任务属性窗口: read-only tabs for the job's base attributes, control method and running
    /// status. Each tab carries its own close button.
    /// </summary>
    public class JobAttributeDialogWindow : DialogWindowBase
    {
        /// <summary>
        /// Job shared by all three tabs, set once in the constructor.
        /// </summary>
        private CData_Job mCDataJob;

        private void InitContext()
        {
            CIRTabItemTop baseTabItem = new CIRTabItemTop();
            baseTabItem.Header = "基本属性";
            baseTabItem.Content = new UserControlBaseAttribute() { DataJob = mCDataJob };
            // The base attribute tab is the one shown when the window opens.
            baseTabItem.IsSelected = true;

            CIRTabItemTop controlTabItem = new CIRTabItemTop();
            controlTabItem.Header = "控制方式";
            controlTabItem.Content = new UserControlControlMethod(mCDataJob);

            CIRTabItemTop statusTabItem = new CIRTabItemTop();
            statusTabItem.Header = "运行状态";
            statusTabItem.Content = new UserControlRunningStatus(mCDataJob);

            CIRTabControlTop tabControl = new CIRTabControlTop();
            tabControl.Items.Add(baseTabItem);
            tabControl.Items.Add(controlTabItem);
            tabControl.Items.Add(statusTabItem);
            tabControl.TabStripPlacement = Dock.Top;
            tabControl.Margin = new Thickness(0);

            // The tab control replaces the whole window content.
            this.Content = tabControl;
        }

        public JobAttributeDialogWindow(CData_Job job)
            : base(string.Format("任务属性-{0}", job.Name))
        {
            mCDataJob = job;
            Height = 520;
            Width = 640;
            // Must stay after the mCDataJob assignment, or the tabs would be built with null.
            InitContext();
        }
    }
}
