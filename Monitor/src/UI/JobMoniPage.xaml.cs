/*
 * Shows a job list in a paged DataGrid. Assigning JobListSource stores the list and asks the pager
 * to refresh. The pager then raises DataRefreshing, and the handler supplies the total count and
 * the slice for the current page. Each loaded row gets the shared job context menu and a
 * double-click handler that runs CMDShowJobAttribute. SelectData returns the selected job, or null
 * when nothing or another type is selected.
 */
using CIRData;
using CIRPub;
using CIRResources;
using WELVEMEX;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows;

namespace Monitor.UI
{
    /// <summary>
    /// JobMoniPage.xaml 的交互逻辑
    /// </summary>
    public partial class JobMoniPage : UserControl
    {
        #region 成员变量
        //数据源——要显示的数据列表
        public List<CData_Job> mJobListSource;
       
        #endregion
        #region 属性
        //设置数据源
        public List<CData_Job> JobListSource
        {
            // Setter only. Each assignment replaces the list and immediately redraws the current
            // page.
            set
            {
                mJobListSource = value;
                RefreshDataGrid();
            }
        }
        /// <summary>
        /// 获得选中的行
        /// </summary>
        public CData_Job SelectData
        {
            get
            {
                return this.dataGrid.SelectedItem as CData_Job;
            }
        }
       
        #endregion
        #region 构造函数
        public JobMoniPage()
        {
            InitializeComponent();
            monitorPager1.DataRefreshing += new DataRefreshEventHandler(monitorPager1_DataRefreshing);
            dataGrid.LoadingRow+=new EventHandler<DataGridRowEventArgs>(dataGrid_LoadingRow);
        }
        #endregion
        #region 刷新数据列表
        /// <summary>
        /// 刷新数据列表
        /// </summary>
        public void RefreshDataGrid()
        {
            //重绘页面，页面重绘
            monitorPager1.Refresh();
        }
        #endregion
        #region 数据刷新时的处理
        //翻页控件请求数据时的操作，传入相应的数据
        void monitorPager1_DataRefreshing(object sender, DataRefreshEventArgs e)
        {
            // Hands the grid to the pager on every request, so the pager always works on this
            // page's DataGrid.
            monitorPager1.MDataGrid = this.dataGrid;
            //选中的索引
            e.SelectedIndex = this.dataGrid.SelectedIndex;
            // The list must be set before the pager refreshes, since Count() is called on it here.
            e.RowCount = mJobListSource.Count();
            // CurrentPage counts from 1. With 20 rows per page and page 3, Take(60).Skip(40)
            // yields items 41 to 60. A 50-item list yields items 41 to 50.
            e.DataSource = mJobListSource.Take(e.RowsPerPage * e.CurrentPage).Skip(e.RowsPerPage * (e.CurrentPage - 1));
        } 
        #endregion

        
        #region 加载行
        //加载行时的事件
        private CIRContextMenuJobMoniPage mCIRContextMenu = new CIRContextMenuJobMoniPage();
        void dataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            //右键菜单
            e.Row.ContextMenu = this.mCIRContextMenu;
            // Removing first keeps one handler per row if LoadingRow fires again for the same row
            // object, for example with row recycling.
            e.Row.MouseDoubleClick -= new System.Windows.Input.MouseButtonEventHandler(Row_MouseDoubleClick);
            e.Row.MouseDoubleClick += new System.Windows.Input.MouseButtonEventHandler(Row_MouseDoubleClick);
        }
        #endregion
        #region 行双击时的处理
        void Row_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // The command is expected to read the selected row, which the first click of the
            // double-click has already selected.
            Commands.CMDShowJobAttribute.Run();
        }
        #endregion
    }
}
