/*
 * Stacks a job list over a details panel. Setting MTree fills the list from the tree's checks. A
 * selection change shows the single selected job or clears the panel. Deleting rows unchecks the
 * matching tree items and then rebuilds the list from the tree, so the tree's check state stays
 * the single source of the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using CIRData;
using WELVEMEX;

namespace Monitor.UI
{
    /// <summary>
    /// 流程定制预览: lists the jobs checked in the custom flow tree (FlowCustomGrid) and shows the
    /// selected one below (FlowCustomJobInfo). Deleting rows unchecks their jobs in the tree.
    /// </summary>
    public class FlowCustomPreviewUserControl : UserControl
    {
        private FlowCustomGrid mFlowCustomGrid = new FlowCustomGrid();
        private FlowCustomJobInfo mFlowCustomJobInfo = new FlowCustomJobInfo();
        /// <summary>
        /// Kept only so the delete handler can uncheck items and refresh; it stays null until MTree
        /// is set.
        /// </summary>
        private FlowCustomTree mTree;

        /// <summary>
        /// Each set rebuilds the list from the tree's current check state.
        /// </summary>
        public FlowCustomTree MTree
        {
            set
            {
                mTree = value;
                mFlowCustomGrid.Refresh(mTree);
            }
        }

        /// <summary>
        /// The jobs listed in the preview, in list order.
        /// </summary>
        public List<CData_Job> JobList
        {
            get
            {
                // If ItemsSource is unset or holds another element type, the cast gives null and
                // an empty list is returned rather than null.
                IEnumerable<DataClassFlowCustomGrid> rows = mFlowCustomGrid.dataGrid.ItemsSource as IEnumerable<DataClassFlowCustomGrid>;
                if (rows == null)
                {
                    return new List<CData_Job>();
                }
                return rows.Select(c => c.Job).ToList();
            }
        }

        public FlowCustomPreviewUserControl()
        {
            Grid grid = new Grid();
            // The first row takes the remaining height for the list, and the Auto row sizes to the
            // job info panel.
            grid.RowDefinitions.Add(new RowDefinition());
            grid.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
            grid.Children.Add(mFlowCustomGrid);
            grid.Children.Add(mFlowCustomJobInfo);
            // Only the info panel is moved; the grid stays in row 0 by default.
            Grid.SetRow(mFlowCustomJobInfo, 1);
            this.Content = grid;

            mFlowCustomGrid.SelectionChanged += new EventHandler(mFlowCustomGrid_SelectionChanged);
            mFlowCustomGrid.ItemsDeleted += new EventHandler(mFlowCustomGrid_ItemsDeleted);
        }

        void mFlowCustomGrid_SelectionChanged(object sender, EventArgs e)
        {
            // No single selected row clears the details panel.
            DataClassFlowCustomGrid item = mFlowCustomGrid.SelectedSingleItem;
            if (item == null)
            {
                mFlowCustomJobInfo.SetEmptyValue();
            }
            else
            {
                mFlowCustomJobInfo.MJob = item.Job;
            }
        }

        void mFlowCustomGrid_ItemsDeleted(object sender, EventArgs e)
        {
            // With no tree set, deletion does nothing, not even a list refresh.
            if (mTree == null)
            {
                return;
            }
            // Every tree item whose Tag is a job among the selected rows is unchecked. Items
            // tagged with anything else are left alone.
            foreach (CIRTreeViewItem item in mTree.TreeItemList)
            {
                if (item.Tag is CData_Job && mFlowCustomGrid.SelectedJobs.Contains(item.Tag as CData_Job))
                {
                    item.IsChecked = false;
                }
            }
            // Refresh comes after unchecking: the deleted rows disappear because their jobs are no
            // longer checked, not because the rows are removed directly.
            mFlowCustomGrid.Refresh(mTree);
        }
    }
}
