/*
 * Dialog listing the MDI manager's open child windows in a one-column grid of titles, with buttons
 * to activate or close the selected window and a default confirm button. The grid is bound
 * straight to the container's Children collection, and the topmost child starts selected. Activate
 * focuses the selected child. Close closes it and moves the selection. Confirm closes the dialog,
 * then focuses the selected child.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Data;
using WPF.MDI;

namespace Monitor.UI
{
    public class MdiWindowsListDialogWindow : DialogWindowBase
    {
        /// <summary>
        /// Supplies both the list of child windows and the topmost child used for the first
        /// selection.
        /// </summary>
        private MdiManager mMdiManager;

        private Grid mMainGrid;
        private DataGrid mDataGrid;
        private ColumnDefinition mLeftColumnDefinition;
        private ColumnDefinition mRightColumnDefinition;
        private RowDefinition mTopRowDefinition;
        private RowDefinition mBottomRowDefinition;
        private MonitorButton mButtonConfrim;
        private MonitorButton mButtonClose;
        private MonitorButton mButtonActive;

        /// <summary>
        /// 初始化数据表格
        /// </summary>
        /// <returns></returns>
        private DataGrid InitDataGrid()
        {
            DataGrid dataGrid = new DataGrid();
            // Read-only and without generated columns, so only the Title column defined below is
            // shown and rows cannot be edited.
            dataGrid.IsReadOnly = true;
            dataGrid.AutoGenerateColumns = false;
            dataGrid.CanUserResizeColumns = false;

            // A star width with a single column fills all the grid's width, whatever the number
            // 436 is.
            DataGridTextColumn column1 = new DataGridTextColumn()
            {
                Binding = new Binding("Title"),
                Header = "名称",
                Width = new DataGridLength(436, DataGridLengthUnitType.Star),
            };
            dataGrid.Columns.Add(column1);

            return dataGrid;
        }

        /// <summary>
        /// 设置子窗口激活
        /// </summary>
        private void SetMdiFocusedBySelectedItem()
        {
            // With no row selected there is nothing to activate, so nothing happens.
            MdiChild mc = mDataGrid.SelectedItem as MdiChild;
            if (mc == null)
            {
                return;
            }

            mc.Focus();
        }

        /// <summary>
        /// 初始化构造函数
        /// </summary>
        public MdiWindowsListDialogWindow(MdiManager _mMdiManager) : base("窗口")
        {
            mMdiManager = _mMdiManager;

            mDataGrid = InitDataGrid();

            mMainGrid = new Grid();
            mLeftColumnDefinition = new ColumnDefinition();
            mRightColumnDefinition = new ColumnDefinition();
            mTopRowDefinition = new RowDefinition();
            mBottomRowDefinition = new RowDefinition();

            mButtonActive = new MonitorButton();
            mButtonClose = new MonitorButton();
            mButtonConfrim = new MonitorButton();

            Width = 620;
            Height = 440;

            // The left column holds the list at a fixed 440 pixels; the right column takes the
            // rest of the 620-pixel window for the buttons.
            mLeftColumnDefinition.Width = new GridLength(440);

            mMainGrid.ColumnDefinitions.Add(mLeftColumnDefinition);
            mMainGrid.ColumnDefinitions.Add(mRightColumnDefinition);
            // The bottom row is a fixed 60 pixels for the confirm button, and the top row takes
            // the remaining height.
            mBottomRowDefinition.Height = new GridLength(60);
            mMainGrid.RowDefinitions.Add(mTopRowDefinition);
            mMainGrid.RowDefinitions.Add(mBottomRowDefinition);
            mDataGrid.SetValue(Grid.ColumnProperty, 0);
            mDataGrid.SetValue(Grid.RowProperty, 0);
            mDataGrid.Margin = new Thickness(14, 16, 0,0);
            mMainGrid.Children.Add(mDataGrid);
            mButtonActive.SetValue(Grid.ColumnProperty, 1);
            mButtonActive.SetValue(Grid.RowProperty, 0);
            // Activate and Close share the top-right cell with top alignment, and their top
            // margins of 20 and 60 stack Close below Activate.
            mButtonActive.Margin = new Thickness(0, 20, 0, 40);
            mButtonActive.VerticalAlignment = VerticalAlignment.Top;
            mMainGrid.Children.Add(mButtonActive);
            mButtonClose.SetValue(Grid.ColumnProperty, 1);
            mButtonClose.SetValue(Grid.RowProperty, 0);
            mButtonClose.Margin = new Thickness(0, 60, 0, 0);
            mButtonClose.VerticalAlignment = VerticalAlignment.Top;
            mMainGrid.Children.Add(mButtonClose);
            mButtonConfrim.SetValue(Grid.ColumnProperty, 1);
            mButtonConfrim.SetValue(Grid.RowProperty, 1);
            mButtonConfrim.Margin = new Thickness(10);
            mMainGrid.Children.Add(mButtonConfrim);
            this.Content = mMainGrid;

            mButtonActive.Content = "激活(A)";
            mButtonActive.Width = 130;
            mButtonActive.Height = 28;
            mButtonClose.Content = "关闭窗口(C)";
            mButtonClose.Width = 130;
            mButtonClose.Height = 28;
            mButtonConfrim.Content = "确定";
            // As the default button, confirm is also triggered by Enter.
            mButtonConfrim.IsDefault = true;
            mButtonConfrim.Width = 130;
            mButtonConfrim.Height = 28;

            mDataGrid.Background = Brushes.White;
            mDataGrid.SetValue(DataGrid.HorizontalGridLinesBrushProperty, Brushes.LightGray);
            mDataGrid.SetValue(DataGrid.VerticalGridLinesBrushProperty, Brushes.LightGray);




            // When a cell is selected its border thickness is set to 0, so no border is drawn
            // around the selected cell.
            Style datagridCellStyle = new Style(typeof(DataGridCell));
            this.mDataGrid.CellStyle = datagridCellStyle;
            Trigger tg = new Trigger();
            datagridCellStyle.Triggers.Add(tg);
            tg.Property = DataGridCell.IsSelectedProperty;
            tg.Value = true;
            Setter st = new Setter(System.Windows.Controls.Control.BorderThicknessProperty, new Thickness(0));
            tg.Setters.Add(st);
            #region  事件注册
            this.mButtonConfrim.Click += new RoutedEventHandler(mButtonConfrim_Click);
            this.mButtonClose.Click += new RoutedEventHandler(mButtonClose_Click);
            this.mButtonActive.Click += new RoutedEventHandler(mButtonActive_Click);
            #endregion

            // Binding the container's own collection means the list follows whatever that
            // collection reports about added or closed windows.
            mDataGrid.ItemsSource = mMdiManager.MMdiContainer.Children;

            // Selecting the topmost child makes Activate and Confirm act on the current window if
            // the user clicks them without choosing.
            MdiChild mc = mMdiManager.MMdiContainer.GetTopChild();
            if (mc != null)
            {
                mDataGrid.SelectedItem = mc;
            }
        }

        void mButtonActive_Click(object sender, RoutedEventArgs e)
        {
            SetMdiFocusedBySelectedItem();
        }

        void mButtonClose_Click(object sender, RoutedEventArgs e)
        {
            // The index is read before closing, while it still points at the closed window's row.
            int index = mDataGrid.SelectedIndex;

            MdiChild mc = mDataGrid.SelectedItem as MdiChild;
            if (mc == null)
            {
                return;
            }

            mc.Close();

            // If closing removes the row, an index equal to the new count was the last row, so it
            // moves back one. Example: with 3 rows, closing row 2 leaves 2 rows, so row 1 is
            // selected. Closing row 1 keeps index 1, which selects the row that moved up.
            if (mDataGrid.Items.Count == index)
            {
                index = mDataGrid.Items.Count - 1;
            }
            mDataGrid.SelectedIndex = index;

            // The Closed routed event is raised on the child after the list selection has been
            // updated.
            mc.RaiseEvent(new RoutedEventArgs(MdiChild.ClosedEvent));
        }


        private void mButtonConfrim_Click(object sender, RoutedEventArgs e)
        {
            // The dialog is closed before the selected child is focused, so the focus lands on the
            // MDI child and not on this dialog.
            Close();
            SetMdiFocusedBySelectedItem();
        }
    }
}
