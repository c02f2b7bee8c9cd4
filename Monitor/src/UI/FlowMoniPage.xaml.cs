/*
 * Flow monitoring page that turns a list of jobs into one row per flow, with counts per run-state
 * category, and shows the rows a page at a time through monitorPager1. Setting JobListSource
 * triggers the pager's refresh. The pager's DataRefreshing handler then rebuilds the rows and
 * hands back the slice for the current page. All rows share one context menu, and a double-click
 * opens the module monitoring page through the shared command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using WELVEMEX;
using CIRData;
using Monitor.Control;
using System.Collections.ObjectModel;
using Monitor.Model;
using System.Windows.Input;

namespace Monitor.UI
{
    /// <summary>
    /// 流程监控的页面。
    /// </summary>
    public partial class FlowMoniPage : UserControl
    {
        /// <summary>
        /// 右键菜单。
        /// </summary>
        CIRContextMenuFlowMoniPage mCIRContextMenu = new CIRContextMenuFlowMoniPage();

        /// <summary>
        /// Rows shown in the grid; SetData rebuilds them in place on each refresh rather than
        /// replacing the collection.
        /// </summary>
        ObservableCollection<DataClassJobStateTotal<CData_Flow>> mData
            = new ObservableCollection<DataClassJobStateTotal<CData_Flow>>();

        /// <summary>
        /// 构造函数
        /// </summary>
        public FlowMoniPage()
        {
            InitializeComponent();
            // Every pager refresh comes back here, so the rows are rebuilt from the job list each
            // time the pager asks for data.
            monitorPager1.DataRefreshing += new DataRefreshEventHandler(monitorPager1_DataRefreshing);
            dataGrid.LoadingRow += new EventHandler<DataGridRowEventArgs>(dataGrid_LoadingRow);
        }

        /// <summary>
        /// The job list the counts are built from; it must be set before a refresh, because
        /// grouping a null list throws.
        /// </summary>
        public List<CData_Job> mJobListSource;
        /// <summary>
        /// 设置数据源。
        /// </summary>
        public List<CData_Job> JobListSource
        {
            set
            {
                mJobListSource = value;
                this.RefreshDataGrid();
            }
        }

        /// <summary>
        /// 获取当前选中的数据。
        /// </summary>
        public DataClassJobStateTotal<CData_Flow> SelectData
        {
            get
            {
                return this.dataGrid.SelectedItem as DataClassJobStateTotal<CData_Flow>;
            }
        }

        /// <summary>
        /// 刷新视图。
        /// </summary>
        public void RefreshDataGrid()
        {
            this.monitorPager1.Refresh();
        }

        private void monitorPager1_DataRefreshing(object sender, DataRefreshEventArgs e)
        {
            SetData();
            monitorPager1.MDataGrid = this.dataGrid;
            // The grid's current selected index is handed back to the pager along with the row
            // count.
            e.SelectedIndex = this.dataGrid.SelectedIndex;
            e.RowCount = this.mData.Count();
            // Take followed by Skip selects one page. With 20 rows per page and page 3, the first
            // 60 rows are taken and the first 40 skipped, leaving rows 41 to 60; the last page may
            // hold fewer.
            e.DataSource = this.mData.Take(e.RowsPerPage * e.CurrentPage).Skip(e.RowsPerPage * (e.CurrentPage - 1));
        }

        private void SetData()
        {
            if (mData != null)
            {
                mData.Clear();
            }
            else
            {
                mData = new ObservableCollection<DataClassJobStateTotal<CData_Flow>>();
            }
            //按应用、流程来分组
            //AppName	FlowName	不运行	运行中	异常	失败	成功	其他	总数
            var group = from job in mJobListSource group job by new { job.AppName, job.FlowName } into g
                        select new
                        {
                            // Jobs are grouped by the pair of app name and flow name, so the same
                            // flow name under different apps stays separate. Each category count
                            // tests the job's RunState against that category's state list, and
                            // TotalCount counts every job in the group.
                            AppName = g.Key.AppName,
                            FlowName = g.Key.FlowName,
                            //各状态数
                            NorunCount = g.Count(c => WPF.MDI.MoniWindowBase.GetEJobRunStateList(EMoniJobStateType.Norun).Exists(delegate(EJobRunState s) { return s == c.RunState; })),
                            RunningCount = g.Count(c => WPF.MDI.MoniWindowBase.GetEJobRunStateList(EMoniJobStateType.Running).Exists(delegate(EJobRunState s) { return s == c.RunState; })),
                            ErrorCount = g.Count(c =>WPF.MDI.MoniWindowBase.GetEJobRunStateList(EMoniJobStateType.Error).Exists(delegate(EJobRunState s) { return s == c.RunState; })),
                            FailCount = g.Count(c => WPF.MDI.MoniWindowBase.GetEJobRunStateList(EMoniJobStateType.Fail).Exists(delegate(EJobRunState s) { return s == c.RunState; })),
                            SuccessCount = g.Count(c => WPF.MDI.MoniWindowBase.GetEJobRunStateList(EMoniJobStateType.Success).Exists(delegate(EJobRunState s) { return s == c.RunState; })),
                            OtherCount = g.Count(c => WPF.MDI.MoniWindowBase.GetEJobRunStateList(EMoniJobStateType.Other).Exists(delegate(EJobRunState s) { return s == c.RunState; })),
                            //总数
                            TotalCount = g.Count()
                        };


            // The query is deferred, so each FirstOrDefault below runs the grouping over the job
            // list again.
            foreach (CData_Flow flow in Global.CIRData.GetAllCData_Flow())
            {
                var groupUse = group.FirstOrDefault(c => c.FlowName == flow.FlowName && c.AppName == flow.AppName);
                // Known flows with no job in the list get no row, and jobs whose app and flow
                // match no known flow are dropped.
                if (groupUse != null)
                {
                    //将根据应用、流程查询结果标识到对象中。
                    DataClassJobStateTotal<CData_Flow> tmpTotal = new DataClassJobStateTotal<CData_Flow>(flow)
                    {
                        NorunCount = groupUse.NorunCount.ToString(),
                        RunningCount = groupUse.RunningCount.ToString(),
                        ErrorCount = groupUse.ErrorCount.ToString(),
                        FailCount = groupUse.FailCount.ToString(),
                        SuccessCount = groupUse.SuccessCount.ToString(),
                        OtherCount = groupUse.OtherCount.ToString(),
                        TotalCount = groupUse.TotalCount.ToString()
                    };
                    mData.Add(tmpTotal);
                }
            }
        }

        void dataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // The single context menu instance is shared by every row.
            e.Row.ContextMenu = mCIRContextMenu;

            //  绑定双击事件。
            e.Row.MouseDoubleClick -= new MouseButtonEventHandler(Row_MouseDoubleClick);
            // The handler is removed first because LoadingRow can fire again for a reused row;
            // without the removal, a recycled row would run the command more than once per
            // double-click.
            e.Row.MouseDoubleClick += new MouseButtonEventHandler(Row_MouseDoubleClick);
        }

        /// <summary>
        /// 响应双击事件。
        /// </summary>
        void Row_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            //  打开过程监控界面。
            Commands.CMDNewPageModulMoni.Run();
        }
    }
}
