/*
 * Shows the checked jobs of a flow tree as numbered rows in a WPF grid, and reports delete
 * requests instead of removing rows itself. Refresh rebuilds the row collection from a
 * CIRTreeView's TreeItemList. The Delete key and the two row context-menu commands fill
 * mSelectedJobs and then raise ItemsDeleted, so a subscriber reads SelectedJobs and decides what
 * to remove. Double-clicking a row opens JobAttributeDialogWindow only when exactly one row is
 * selected. Grid selection changes are forwarded as this control's SelectionChanged event.
 */
using CIRData;
using CIRResources;
using WELVEMEX;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Monitor.UI
{
    /// <summary>
    /// 预览列表节点数据
    /// </summary>
    public class DataClassFlowCustomGrid
    {
        /// <summary>
        /// Set by Refresh as a 1-based counter over added rows only, so skipped tree nodes leave no
        /// gaps.
        /// </summary>
        private int no;
        public int No
        {
            get { return no; }
            set { no = value; }
        }
        private string modulName;
        public string ModulName
        {
            get { return modulName; }
            set { modulName = value; }
        }
        private string objectName;
        public string ObjectName
        {
            get { return objectName; }
            set { objectName = value; }
        }
        private string objectType;
        public string ObjectType
        {
            get { return objectType; }
            set { objectType = value; }
        }
        private string desc;
        public string Desc
        {
            get { return desc; }
            set { desc = value; }
        }
        /// <summary>
        /// The source job object, which the delete handlers collect into SelectedJobs and the
        /// double-click dialog receives.
        /// </summary>
        private CData_Job job;
        public CData_Job Job
        {
            get { return job; }
            set { job = value; }
        }
    }
    /// <summary>
    /// FlowCustomGrid.xaml 的交互逻辑
    /// </summary>
    public partial class FlowCustomGrid : UserControl
    {
        public event EventHandler SelectionChanged;

        /// <summary>
        /// Raised after mSelectedJobs holds the jobs to delete; no row is removed here, so handlers
        /// must act on SelectedJobs.
        /// </summary>
        public event EventHandler ItemsDeleted;
        /// <summary>
        /// 当前选中项
        /// </summary>
        public DataClassFlowCustomGrid SelectedSingleItem
        {
            get
            {
                
                // A single row is required, so with zero or several rows selected callers such as
                // Row_MouseDoubleClick get null and do nothing.
                if (dataGrid.SelectedItems == null||dataGrid.SelectedItems.Count !=1)
                {
                    return null;
                }
                return dataGrid.SelectedItem as DataClassFlowCustomGrid;
            }
        }
        /// <summary>
        /// 任务列表（当前多选）
        /// </summary>
        private List<CData_Job> mSelectedJobs;
        /// <summary>
        /// 任务列表（当前多选）
        /// </summary>
        public List<CData_Job> SelectedJobs
        {
            // Null until the first delete request; each request replaces the list instead of
            // changing it, so a reference kept by a handler stays a snapshot.
            get { return mSelectedJobs; }
        }
        /// <summary>
        /// 表格右键菜单
        /// </summary>
        private CIRContextMenu mCIRContextMenuRow;
        /// <summary>
        /// 构造函数
        /// </summary>
        public FlowCustomGrid()
        {
            // Must run first, because dataGrid exists only after the XAML is loaded.
            InitializeComponent();
            // Built before any row loads, since dataGrid_LoadingRow hands this one menu instance
            // to every row.
            LoadContextMenu();
            this.dataGrid.SelectionChanged += new SelectionChangedEventHandler(dataGrid_SelectionChanged);
            this.dataGrid.LoadingRow += new EventHandler<DataGridRowEventArgs>(dataGrid_LoadingRow);
            this.KeyUp += new KeyEventHandler(FlowCustomGrid_KeyUp);
        }
        /// <summary>
        /// 列表数据
        /// </summary>
        private ObservableCollection<DataClassFlowCustomGrid> list = new ObservableCollection<DataClassFlowCustomGrid>();
        /// <summary>
        /// 删除所有项
        /// </summary>
        private void OnDeleteAll()
        {
            // Takes every row in list, whatever is selected; with an empty grid the handlers still
            // run and get an empty list.
            mSelectedJobs = new List<CData_Job>();
            foreach (DataClassFlowCustomGrid item in list)
            {
                mSelectedJobs.Add(item.Job);
            }
            if (ItemsDeleted != null)
            {
                ItemsDeleted(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// 删除选中项
        /// </summary>
        private void OnDeleteSelected()
        {
            mSelectedJobs = new List<CData_Job>();
            DataClassFlowCustomGrid item;
            // Entries that are not rows are skipped; with nothing selected ItemsDeleted still
            // fires with an empty list.
            foreach (object obj in this.dataGrid.SelectedItems)
            {
                item = obj as DataClassFlowCustomGrid;
                if (item != null)
                {
                    mSelectedJobs.Add(item.Job);
                }
            }
            if (ItemsDeleted != null)
            {
                ItemsDeleted(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// 加载右键菜单
        /// </summary>
        private void LoadContextMenu()
        {
            mCIRContextMenuRow = new CIRContextMenu();
            CIRMenuItem selectDelelteItem = new CIRMenuItem("删除所选项                 Del", null, ECommonICON.BMDelelteItem);
            mCIRContextMenuRow.Items.Add(selectDelelteItem);
            selectDelelteItem.Click += new RoutedEventHandler(itemDeleteSelected_Click);
            mCIRContextMenuRow.Items.Add(new CIRMenuSplider());
            CIRMenuItem allDelelteItem = new CIRMenuItem("删除全部", null, ECommonICON.BMDelelteItem);
            mCIRContextMenuRow.Items.Add(allDelelteItem);
            allDelelteItem.Click += new RoutedEventHandler(itemDeleteAll_Click);
        }

        void FlowCustomGrid_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Delete)
            {
                OnDeleteSelected();
            }
        }

        void itemDeleteAll_Click(object sender, RoutedEventArgs e)
        {
            OnDeleteAll();
        }

        void itemDeleteSelected_Click(object sender, RoutedEventArgs e)
        {
            OnDeleteSelected();
        }
        /// <summary>
        /// 行加载事件
        /// </summary>
        void dataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.ContextMenu = mCIRContextMenuRow;
            //行双击弹出属性对话框
            e.Row.MouseDoubleClick -= new MouseButtonEventHandler(Row_MouseDoubleClick);
            // The handler is removed before being added because a row can be loaded again, and a
            // second subscription would open the dialog twice per double-click.
            e.Row.MouseDoubleClick += new MouseButtonEventHandler(Row_MouseDoubleClick);
        }
        /// <summary>
        /// 属性
        /// </summary>
        void Row_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Uses the grid selection rather than the clicked row, so a double-click while several
            // rows are selected opens nothing.
            DataClassFlowCustomGrid selected = this.SelectedSingleItem;
            if (selected == null)
            {
                return;
            }
            JobAttributeDialogWindow dialogWindow = new JobAttributeDialogWindow(selected.Job);
            // Modal: the call returns only after the dialog closes.
            dialogWindow.ShowDialog();
        }
        /// <summary>
        /// 表格选中事件
        /// </summary>
        /// <param name="sender">触发事件控件</param>
        /// <param name="e">事件触发状态</param>
        void dataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (SelectionChanged != null)
            {
                SelectionChanged(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// 根据树更新表格
        /// </summary>
        /// <param name="tree">派发流程树</param>
        public void Refresh(CIRTreeView tree)
        {
            // ItemsSource is detached while the collection is cleared and refilled, then the same
            // collection is bound again.
            this.dataGrid.ItemsSource = null;
            this.list.Clear();
            int index = 0;
            CData_Job jobData = null;
            foreach (CIRTreeViewItem item in tree.TreeItemList)
            {
                // IsChecked != false accepts both true and null, so partly checked nodes count;
                // only nodes whose Tag is a job are considered.
                if (item.IsChecked != false && (!(item.Tag is CData_Modul)) && (item.Tag is CData_Job))
                {
                    jobData = item.Tag as CData_Job;
                    // Serial and parallel grouping nodes are left out and use no number; for
                    // checked nodes serial, jobA, parallel, jobB, the rows are jobA No 1 and jobB
                    // No 2.
                    if (jobData.TypeName != "serial" && jobData.TypeName != "parallel")
                    {
                        index++;
                        this.list.Add(new DataClassFlowCustomGrid()
                        {
                            No = index,
                            ModulName = jobData.ModulName,
                            ObjectName = jobData.Name,
                            ObjectType = jobData.TypeName,
                            Desc = jobData.Desc,
                            Job = jobData

                        });
                    }
                }
            }
            this.dataGrid.ItemsSource = this.list;
        }     
    }
}
