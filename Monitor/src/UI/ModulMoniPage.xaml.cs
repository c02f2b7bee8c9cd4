/*
 * Shows one row per module with counts of its jobs by run-state category, paged through
 * monitorPager1. Assigning JobListSource stores the job list and refreshes the pager, which raises
 * DataRefreshing. The handler rebuilds mData from the current jobs and gives the pager the total
 * row count, the selected index and the slice for the current page. Each row gets a shared context
 * menu and a double-click that runs the job monitor command for the current item.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using CIRData;
using WPF.MDI;
using Monitor.Model;
using System.Collections.ObjectModel;
using System.Windows.Input;
using System.Linq;
using WELVEMEX;

namespace Monitor.UI
{
    /// <summary>
    /// ModulMoniPage.xaml 的交互逻辑
    /// </summary>
    public partial class ModulMoniPage : UserControl
    {
        ObservableCollection<DataClassJobStateTotal<CData_Modul>> mData;
        public List<CData_Job> mJobListSource;
        /// <summary>
        /// One context menu instance is attached to every row loaded into the grid.
        /// </summary>
        CIRContextMenuModulMoniPage mCIRContextMenu = new CIRContextMenuModulMoniPage();

        public List<CData_Job> JobListSource
        {
            set
            {
                mJobListSource = value;
                RefreshDataGrid();
            }
        }

        public DataClassJobStateTotal<CData_Modul> SelectData
        {
            // Null when nothing is selected.
            get { return this.dataGrid.SelectedItem as DataClassJobStateTotal<CData_Modul>; }
        }

        public ModulMoniPage()
        {
            InitializeComponent();
            monitorPager1.DataRefreshing += new DataRefreshEventHandler(monitorPager1_DataRefreshing);
            this.dataGrid.LoadingRow += new EventHandler<DataGridRowEventArgs>(dataGrid_LoadingRow);
        }

        public void RefreshDataGrid()
        {
            monitorPager1.Refresh();
        }

        void monitorPager1_DataRefreshing(object sender, DataRefreshEventArgs e)
        {
            SetData();

            monitorPager1.MDataGrid = this.dataGrid;
            e.SelectedIndex = this.dataGrid.SelectedIndex;
            // The slice is taken right after SetData, so the rows reflect the latest job list.
            // With RowsPerPage 20 and CurrentPage 3, Take(60) then Skip(40) yields items 41 to 60;
            // CurrentPage is treated as starting at 1.
            e.RowCount = mData.Count();
            e.DataSource = mData.Take<DataClassJobStateTotal<CData_Modul>>(e.RowsPerPage * e.CurrentPage)
                .Skip<DataClassJobStateTotal<CData_Modul>>(e.RowsPerPage * (e.CurrentPage - 1));
        }

        void SetData()
        {
            if (mData != null)
            {
                mData.Clear();
            }
            else
            {
                mData = new ObservableCollection<DataClassJobStateTotal<CData_Modul>>();
            }
            
            // Groups jobs by app, flow and module and counts each group against the six
            // state-category lists. The query is deferred, so it runs again for each
            // FirstOrDefault call in the loop below, and it needs mJobListSource to be set.
            // TotalCount counts every job in the group regardless of category, so it need not
            // equal the sum of the six counts.
            var jobGroup =
                from job in mJobListSource
                group job by new { job.AppName, job.FlowName, job.ModulName } into g
                select new
                {
                    AppName = g.Key.AppName,
                    FlowName = g.Key.FlowName,
                    ModulName = g.Key.ModulName,

                    NorunCount = g.Count<CData_Job>(c => MoniWindowBase.GetEJobRunStateList(EMoniJobStateType.Norun).Exists(s => s == c.RunState)),
                    RunningCount = g.Count<CData_Job>(c => MoniWindowBase.GetEJobRunStateList(EMoniJobStateType.Running).Exists(s => s == c.RunState)),
                    FailCount = g.Count<CData_Job>(c => MoniWindowBase.GetEJobRunStateList(EMoniJobStateType.Fail).Exists(s => s == c.RunState)),
                    ErrorCount = g.Count<CData_Job>(c => MoniWindowBase.GetEJobRunStateList(EMoniJobStateType.Error).Exists(s => s == c.RunState)),
                    SuccessCount = g.Count<CData_Job>(c => MoniWindowBase.GetEJobRunStateList(EMoniJobStateType.Success).Exists(s => s == c.RunState)),
                    OtherCount = g.Count<CData_Job>(c => MoniWindowBase.GetEJobRunStateList(EMoniJobStateType.Other).Exists(s => s == c.RunState)),
                    TotalCount = g.Count<CData_Job>()
                };
            
            // Rows follow the order of GetAllCData_Modul, and a module with no job in the list
            // gets no row.
            foreach (var modul in Global.CIRData.GetAllCData_Modul())
            {
                var job = jobGroup.FirstOrDefault(c => c.ModulName == modul.ModulName && c.FlowName == modul.FlowName && c.AppName == modul.AppName);
                if (job != null)
                {
                    DataClassJobStateTotal<CData_Modul> table = new DataClassJobStateTotal<CData_Modul>(modul)
                    {
                        NorunCount = job.NorunCount.ToString(),
                        RunningCount = job.RunningCount.ToString(),
                        ErrorCount = job.ErrorCount.ToString(),
                        FailCount = job.FailCount.ToString(),
                        SuccessCount = job.SuccessCount.ToString(),
                        OtherCount = job.OtherCount.ToString(),
                        TotalCount = job.TotalCount.ToString()
                    };

                    mData.Add(table);
                }
            }
        }

        void dataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.ContextMenu = mCIRContextMenu;
            // LoadingRow can fire again for a recycled row, so the handler is removed before it is
            // added to keep exactly one subscription per row.
            e.Row.MouseDoubleClick -= new MouseButtonEventHandler(Row_MouseDoubleClick);
            e.Row.MouseDoubleClick += new MouseButtonEventHandler(Row_MouseDoubleClick);
        }

        void Row_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            Commands.CMDNewPageJobMoniFromCurrentItem.Run();
        }
    }
}
