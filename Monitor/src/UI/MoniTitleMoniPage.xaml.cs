/*
 * Shows job counts grouped by app, flow, top-level run state and monitor title in a paged grid.
 * Setting JobListSource asks the pager to refresh. The pager's DataRefreshing event rebuilds the
 * grouped rows and returns the slice for the current page. Each row gets a shared context menu,
 * and a double-click opens job monitoring for the selected item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Collections.ObjectModel;
using CIRComm;
using CIRData;
using CIRPub;
using WELVEMEX;
using CIRResources;
using WPF.MDI;
using System.Threading;

namespace Monitor.UI
{
    /// <summary>
    /// MoniTitleMoniPage.xaml 的交互逻辑
    /// </summary>
    public partial class MoniTitleMoniPage : UserControl
    {
        #region 字段

        /// <summary>
        /// Created once, then cleared and refilled on each refresh rather than replaced.
        /// </summary>
        ObservableCollection<Monitor.Model.DataClassJobStateTotal<Monitor.Model.DataClassMoniTitle>> mData;

        public List<CData_Job> mJobListSource;
        /// <summary>
        /// Write-only property; each assignment rebuilds the grid at once through the pager.
        /// </summary>
        public List<CData_Job> JobListSource
        {
            set
            {
                mJobListSource = value;
                RefreshDataGrid();
            }
        }

        CIRContextMenuMoniTitleMoniPage mCIRContextMenu = new CIRContextMenuMoniTitleMoniPage();

        #endregion

        #region 属性

        public Monitor.Model.DataClassJobStateTotal<Monitor.Model.DataClassMoniTitle> SelectData
        {
            get
            {
                return this.dataGrid.SelectedItem as Monitor.Model.DataClassJobStateTotal<Monitor.Model.DataClassMoniTitle>;
            }
        }

        #endregion

        #region 方法

        public MoniTitleMoniPage()
        {
            this.InitializeComponent();

            monitorPager1.DataRefreshing += new DataRefreshEventHandler(monitorPager1_DataRefreshing);
            this.dataGrid.LoadingRow += new EventHandler<DataGridRowEventArgs>(dataGrid_LoadingRow);
        }

        public void RefreshDataGrid()
        {
            this.monitorPager1.Refresh();
        }

        /// <summary>
        /// Rebuilds the rows, then gives the pager the total count and one page. For example, with
        /// 20 rows per page on page 3, Take(60) then Skip(40) returns rows 41 to 60, or fewer on
        /// the last page.
        /// </summary>
        private void monitorPager1_DataRefreshing(object sender, DataRefreshEventArgs e)
        {
            SetData();
            this.monitorPager1.MDataGrid = this.dataGrid;
            // The selected index is read after SetData has refilled the rows.
            e.SelectedIndex = this.dataGrid.SelectedIndex;
            e.RowCount = mData.Count();
            e.DataSource = mData.Take(e.RowsPerPage * e.CurrentPage).Skip(e.RowsPerPage * (e.CurrentPage - 1));
        }


        private void SetData()
        {
            if (mData != null)
            {
                mData.Clear();
            }
            else
            {
                mData = new ObservableCollection<Monitor.Model.DataClassJobStateTotal<Monitor.Model.DataClassMoniTitle>>();
            }

            // Groups by app, flow, the MoniRunState four parents up from the job, and the monitor
            // title. A null title becomes the text "(null)", so all untitled jobs of a flow fall
            // into one group.
            var varGroup = from job in this.mJobListSource
                           group job by new
                           {
                               AppName = job.AppName,
                               FlowName = job.FlowName,
                               MoniRunState = job.Parent.Parent.Parent.Parent.MoniRunState,
                               value = job.MoniTitle.value == null ? "(null)" : job.MoniTitle.value

                           } into items
                           select new
                           {
                               AppName = items.Key.AppName,
                               FlowName = items.Key.FlowName,
                               MoniTitle = items.Key.value,
                               MoniRunState = items.Key.MoniRunState,
                               NorunCount = items.Count(c => MoniWindowBase.GetEJobRunStateList(EMoniJobStateType.Norun).Exists(s => { return s == c.RunState; })),
                               RunningCount = items.Count(c => MoniWindowBase.GetEJobRunStateList(EMoniJobStateType.Running).Exists(s => { return s == c.RunState; })),
                               ErrorCount = items.Count(c => MoniWindowBase.GetEJobRunStateList(EMoniJobStateType.Error).Exists(s => { return s == c.RunState; })),
                               FailCount = items.Count(c => MoniWindowBase.GetEJobRunStateList(EMoniJobStateType.Fail).Exists(s => { return s == c.RunState; })),
                               SuccessCount = items.Count(c => MoniWindowBase.GetEJobRunStateList(EMoniJobStateType.Success).Exists(s => { return s == c.RunState; })),
                               OtherCount = items.Count(c => MoniWindowBase.GetEJobRunStateList(EMoniJobStateType.Other).Exists(s => { return s == c.RunState; })),
                               TotalCount = items.Count()
                           };

            varGroup.ToList().ForEach(c =>
            {
                // The counts are turned into strings for display, and the group key becomes the
                // DataClassMoniTitle the row wraps.
                mData.Add(new Monitor.Model.DataClassJobStateTotal<Monitor.Model.DataClassMoniTitle>( new Monitor.Model.DataClassMoniTitle(){ AppName = c.AppName, FlowName = c.FlowName, MoniTitle = c.MoniTitle, Moniflowstate = c.MoniRunState})
                {
                    NorunCount = c.NorunCount.ToString(),
                    RunningCount = c.RunningCount.ToString(),
                    ErrorCount = c.ErrorCount.ToString(),
                    FailCount = c.FailCount.ToString(),
                    SuccessCount = c.SuccessCount.ToString(),
                    OtherCount = c.OtherCount.ToString(),
                    TotalCount = c.TotalCount.ToString()
                }
                    );
            });




        }
        #endregion

        #region 事件

        private void dataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Every row gets the same context menu instance.
            e.Row.ContextMenu = mCIRContextMenu;
            // Removing before adding keeps one handler per row when the grid raises LoadingRow
            // again for a row it reuses.
            e.Row.MouseDoubleClick -= Row_MouseDoubleClick;
            e.Row.MouseDoubleClick += Row_MouseDoubleClick;
        }

        private void Row_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Runs the command that opens job monitoring from the current item, which acts on the
            // row selected by the double-click.
            Commands.CMDNewPageJobMoniFromCurrentItem.Run();
        }

        #endregion      
    }
}
