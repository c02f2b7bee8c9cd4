/*
 * Shows flows as numbered rows for an export or import preview. Refresh builds the rows either
 * from the checked flow items of a tree or from a flow list, and writes the count into the title.
 * Delete All and Delete Selected do not remove anything themselves: they put the affected flows in
 * SelectedFlows and raise ItemsDeleted so the owner can act on them, and Delete All also empties
 * the grid. The grid's selection change is passed on as SelectionChanged.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using CIRData;
using WELVEMEX;

namespace Manager
{
    /// <summary>
    /// Row model: No is the row's 1-based number, Status starts empty, and Flow starts as a new
    /// CData_Flow until Refresh sets it.
    /// </summary>
    public class DataClassPreviewGrid
    {
        private string status = string.Empty;
        private int no;
        private CData_Flow mFlow;

        public DataClassPreviewGrid()
        {
            mFlow = new CData_Flow();
        }

        public int No
        {
            get { return no; }
            set { no = value; }
        }
        public string Status
        {
            get { return status; }
            set { status = value; }
        }

        public CData_Flow Flow
        {
            get { return mFlow; }
            set { mFlow = value; }
        }
    }

    public partial class PreviewGrid : UserControl
    {
        public event EventHandler SelectionChanged;
        public event EventHandler ItemsDeleted;
        CIRContextMenu mCIRContextMenuRow;
        /// <summary>
        /// The same collection is reused; ItemsSource is cleared before it is emptied and set again
        /// after it is filled.
        /// </summary>
        ObservableCollection<DataClassPreviewGrid> list = new ObservableCollection<DataClassPreviewGrid>();

        public PreviewGrid()
        {
            InitializeComponent();

            LoadContextMenu();

            this.dataGrid.SelectionChanged += new SelectionChangedEventHandler(dataGrid_SelectionChanged);
            this.dataGrid.LoadingRow += new EventHandler<DataGridRowEventArgs>(dataGrid_LoadingRow);

            this.KeyUp += new KeyEventHandler(PreviewGrid_KeyUp);
        }

        /// <summary>
        /// Null unless exactly one row is selected; for example, two selected rows give null.
        /// </summary>
        public DataClassPreviewGrid SelectedSingleItem
        {
            get
            {
                if (dataGrid.SelectedItems == null || dataGrid.SelectedItems.Count != 1)
                {
                    return null;
                }

                return dataGrid.SelectedItem as DataClassPreviewGrid;
            }
        }

        /// <summary>
        /// Holds the flows from the last call that set it: the checked flows after the tree
        /// Refresh, every row after Clear, or the selected rows after OnDeleteSelected. It is null
        /// until one of these runs, and the list Refresh leaves it unchanged.
        /// </summary>
        List<CData_Flow> mSelectedFlows;
        public List<CData_Flow> SelectedFlows
        {
            get { return mSelectedFlows; }
            set { mSelectedFlows = value; }
        }

        public void Refresh(CIRTreeView tree)
        {
            dataGrid.ItemsSource = null;
            this.list.Clear();
            mSelectedFlows = new List<CData_Flow>();
            int index = 0;
            foreach (CIRTreeViewItem item in tree.TreeItemList)
            {
                // IsChecked is a bool?, so only true passes; an indeterminate item (null) is
                // skipped.
                if (item.IsChecked.HasValue && item.IsChecked != false)
                {
                    // Only items tagged with a flow are counted, so the numbers have no gaps.
                    if (item.Tag is CData_Flow)
                    {
                        CData_Flow flow = item.Tag as CData_Flow;
                        index++;
                        this.list.Add(new DataClassPreviewGrid() { No = index, Flow = flow});
                        this.mSelectedFlows.Add(flow);
                    }
                }
            }
            textTitle.Text = string.Format("导出信息预览:共选中 {0} 个流程", index);
            dataGrid.ItemsSource = this.list;
        }
        public void Refresh(List<CData_Flow> flowList)
        {
            dataGrid.ItemsSource = null;
            this.list.Clear();
            int index = 0;
            // Null entries are skipped and not numbered: a list of a, null, b gives rows 1 and 2
            // and a count of 2.
            foreach (CData_Flow flow in flowList)
            {
                if (flow != null)
                {
                    index++;
                    this.list.Add(new DataClassPreviewGrid() { No = index, Flow = flow});
                }
            }
            textTitle.Text = string.Format("导入信息预览:共有 {0} 个流程", index);
            dataGrid.ItemsSource = this.list;
        }

        public void Clear()
        {
            mSelectedFlows = new List<CData_Flow>();
            // The flows are collected before the event fires, so handlers can still read them
            // before the grid is emptied.
            foreach (DataClassPreviewGrid item in this.list)
            {
                this.mSelectedFlows.Add(item.Flow);
            }
            if (this.ItemsDeleted != null)
            {
                this.ItemsDeleted(this, System.EventArgs.Empty);
            }

            this.textTitle.Text = string.Empty;
            this.dataGrid.ItemsSource = null;
            this.list.Clear();
        }

        private void OnDeleteSelected()
        {
            mSelectedFlows = new List<CData_Flow>();
            // Non-row items are skipped. The rows stay in the grid; the ItemsDeleted handler
            // decides what happens to them.
            foreach (object item in this.dataGrid.SelectedItems)
            {
                DataClassPreviewGrid classPreviewGrid = item as DataClassPreviewGrid;
                if (classPreviewGrid != null)
                {
                    this.mSelectedFlows.Add(classPreviewGrid.Flow);
                }
            }
            if (this.ItemsDeleted != null)
            {
                this.ItemsDeleted(this, System.EventArgs.Empty);
            }
        }

        private void LoadContextMenu()
        {
        }

        private void PreviewGrid_KeyUp(object sender, KeyEventArgs e)
        {
        }

        private void itemDeleteAll_Click(object sender, RoutedEventArgs e)
        {
            Clear();
        }
        private void itemDeleteSelected_Click(object sender, RoutedEventArgs e)
        {
            OnDeleteSelected();
        }

        private void dataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Every loaded row shares the one row menu and gets the double-click handler.
            e.Row.ContextMenu = mCIRContextMenuRow;
            e.Row.MouseDoubleClick += new MouseButtonEventHandler(Row_MouseDoubleClick);
        }

        void Row_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
        }
        private void dataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.SelectionChanged != null)
            {
                // Passes no details; listeners read SelectedSingleItem or the grid state
                // themselves.
                this.SelectionChanged(this, System.EventArgs.Empty);
            }
        }
    }
}
