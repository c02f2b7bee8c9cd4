/*
 * Shows one row of job-state totals per application in a paged data grid. Assigning JobListSource
 * asks the pager to refresh, and the pager then raises DataRefreshing. The handler rebuilds mData
 * by grouping the current jobs by AppName and counting each state category, then gives the pager
 * the slice for its current page. Every application known to Global.CIRData gets a row, with zero
 * counts when it has no jobs. Each row gets the shared context menu, and a double-click runs the
 * flow-monitoring command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using WPF.MDI;
using CIRData;
using CIRResources;
using WELVEMEX;
using Monitor.Model;

namespace Monitor.UI
{
    /// <summary>
    /// AppMoniPage.xaml 的交互逻辑
    /// </summary>
    public partial class AppMoniPage : UserControl
    {
        #region Fild
        
        /// <summary>
        /// A single menu instance, attached to every row in dataGrid_LoadingRow.
        /// </summary>
        private CIRContextMenuAppMoniPage mCIRContextMenu = new CIRContextMenuAppMoniPage();

        /// <summary>
        /// Created on first use, then cleared and refilled on each refresh instead of being
        /// replaced.
        /// </summary>
        ObservableCollection<DataClassJobStateTotal<CData_App>> mData;
        #endregion

        #region 模块数据
        /// <summary>
        /// 模块数据
        /// </summary>
        public List<CData_Job> mJobListSource;

        /// <summary>
        /// Setter only: each assignment triggers a full recount and reload of the grid, so assign
        /// the list once it is complete.
        /// </summary>
        public List<CData_Job> JobListSource
        {
            set
            {
                this.mJobListSource = value;
                RefreshDataGrid();
            }
        }

        public DataClassJobStateTotal<CData_App> SelectData
        {
            get 
            {
                // Null when no row is selected.
                return dataGrid.SelectedItem as DataClassJobStateTotal<CData_App>;
            }
        }
        #endregion

        public AppMoniPage()
        {
            InitializeComponent();
            // Subscribed before any refresh so that the pager can obtain its rows from SetData.
            monitorPager1.DataRefreshing += new DataRefreshEventHandler(monitorPager1_DataRefreshing);

            dataGrid.LoadingRow += new EventHandler<DataGridRowEventArgs>(dataGrid_LoadingRow);
        }

        public void RefreshDataGrid()
        {
            monitorPager1.Refresh();
        }

        #region 计算值
        /// <summary>
        /// Paging treats CurrentPage as 1-based: with RowsPerPage 20 and CurrentPage 3,
        /// Take(60).Skip(40) yields items 41 to 60. RowCount gives the pager the total before
        /// slicing.
        /// </summary>
        private void monitorPager1_DataRefreshing(object sender, DataRefreshEventArgs e)
        {
            SetData();

            monitorPager1.MDataGrid = this.dataGrid;
            e.SelectedIndex = dataGrid.SelectedIndex;
            e.RowCount = mData.Count();
            e.DataSource = mData.Take(e.RowsPerPage * e.CurrentPage).Skip(e.RowsPerPage * (e.CurrentPage - 1));
        }
        /// <summary>
        /// 设置数据
        /// </summary>
        private void SetData()
        {
            if (mData != null)
            {
                mData.Clear();
            }
            else
            {
                mData = new ObservableCollection<DataClassJobStateTotal<CData_App>>();
            }

            // mJobListSource must be set before this runs. The query is deferred, so each lookup
            // in the loop below re-runs the grouping. A job whose RunState falls in no category
            // list still counts toward TotalCount.
            var temp = (from job in mJobListSource
                        group job by new { job.AppName } into g
                        select new
                        {
                            g.Key.AppName,
                            NorunCount = g.Count(c => (MoniWindowBase.GetEJobRunStateList(EMoniJobStateType.Norun)).Exists(s => s == c.RunState)),
                            RunningCount = g.Count(c => (MoniWindowBase.GetEJobRunStateList(EMoniJobStateType.Running)).Exists(s => s == c.RunState)),
                            ErrorCount = g.Count(c => (MoniWindowBase.GetEJobRunStateList(EMoniJobStateType.Error)).Exists(s => s == c.RunState)),
                            FailCount = g.Count(c => (MoniWindowBase.GetEJobRunStateList(EMoniJobStateType.Fail)).Exists(s => s == c.RunState)),
                            SuccessCount = g.Count(c => (MoniWindowBase.GetEJobRunStateList(EMoniJobStateType.Success)).Exists(s => s == c.RunState)),
                            OtherCount = g.Count(c => (MoniWindowBase.GetEJobRunStateList(EMoniJobStateType.Other)).Exists(s => s == c.RunState)),
                            TotalCount = g.Count()
                        });

            // Rows follow the application list, not the jobs, so jobs whose AppName matches no
            // known application are not shown.
            foreach (var app in Global.CIRData.GetAllCData_App())
            {
                // Null when the application has no jobs, which produces "0" in every count below.
                var obj = (from c in temp where c.AppName == app.AppName select c).FirstOrDefault();
                var newItem = new DataClassJobStateTotal<CData_App>(app)
                {
                    NorunCount = obj == null ? "0" : obj.NorunCount.ToString(),
                    RunningCount = obj == null ? "0" : obj.RunningCount.ToString(),
                    ErrorCount = obj == null ? "0" : obj.ErrorCount.ToString(),
                    FailCount = obj == null ? "0" : obj.FailCount.ToString(),
                    SuccessCount = obj == null ? "0" : obj.SuccessCount.ToString(),
                    OtherCount = obj == null ? "0" : obj.OtherCount.ToString(),
                    TotalCount = obj == null ? "0" : obj.TotalCount.ToString()
                };
                mData.Add(newItem);
            }
        }
        #endregion

        private void dataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // LoadingRow can fire again for a row that is reused, so the handler is removed before
            // it is added. This keeps exactly one double-click handler per row.
            e.Row.ContextMenu = mCIRContextMenu;
            e.Row.MouseDoubleClick -= new MouseButtonEventHandler(Row_MouseDoubleClick);
            e.Row.MouseDoubleClick += new MouseButtonEventHandler(Row_MouseDoubleClick);
        }

        private void Row_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // No data about the clicked row is passed to the command.
            Commands.CMDNewPageFlowMoni.Run();
        }
    }
}
