/*
 * A dialog that lists every open document in the main form's document host and lets the user
 * activate or close the selected one. The constructor builds a 2×2 grid: the data grid at top
 * left, the Activate and Close buttons at top right, and OK at bottom right. InitData fills
 * mShowList, which is the grid's ItemsSource. Each document's Closed event removes its row, so the
 * list stays current whether a document is closed from this dialog or elsewhere.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using AvalonDock;
using WELVEMEX;

namespace Designer
{
    /// <summary>
    /// One row: Title is shown in the grid's only column, and Document is what the buttons act on.
    /// </summary>
    internal class WindowListData
    {
        public string Title { get; set; }
        public DocumentContent Document { get; set; }
    }

    public class DockFormsListDialogWindow : DialogWindowBase
    {
        //成员变量
        private Grid mMainGrid;
        private DataGrid mDataGrid;
        private ColumnDefinition mLeftColumnDefinition;
        private ColumnDefinition mRightColumnDefinition;
        private RowDefinition mTopRowDefinition;
        private RowDefinition mBottomRowDefinition;

        private CIRButton mButtonConfrim;
        private CIRButton mButtonClose;
        private CIRButton mButtonActive;

        //控件
        public DockFormsListDialogWindow()
            : base("窗口")
        {
            //初始化成员变量
            mDataGrid = InitDataGrid();
            mMainGrid = new Grid();
            mLeftColumnDefinition = new ColumnDefinition();
            mRightColumnDefinition = new ColumnDefinition();
            mTopRowDefinition = new RowDefinition();
            mBottomRowDefinition = new RowDefinition();

            mButtonActive = new CIRButton()
            {
                Width = 80,
                Height = 22,
            };

            mButtonClose = new CIRButton()
            {
                Width = 80,
                Height = 22,
            };

            mButtonConfrim = new CIRButton()
            {
                Width = 80,
                Height = 22,
            };

            //初始化窗体
            this.Width = 620;
            this.Height = 440;

            //初始化网格
            mLeftColumnDefinition.Width = new GridLength(440); ;
            mMainGrid.ColumnDefinitions.Add(mLeftColumnDefinition);
            mMainGrid.ColumnDefinitions.Add(mRightColumnDefinition);

            mBottomRowDefinition.Height = new GridLength(60);
            mMainGrid.RowDefinitions.Add(mTopRowDefinition);
            mMainGrid.RowDefinitions.Add(mBottomRowDefinition);

            //初始化数据表格
            mDataGrid.SetValue(Grid.ColumnProperty, 0);
            mDataGrid.SetValue(Grid.RowProperty, 0);
            mDataGrid.Margin = new Thickness(14,16,0,0);
            mMainGrid.Children.Add(mDataGrid);

            //初始化按钮
            mButtonActive.SetValue(Grid.ColumnProperty, 1);
            mButtonActive.SetValue(Grid.RowProperty, 0);
            mButtonActive.Margin = new Thickness(0, 20, 0, 40);
            mButtonActive.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            mMainGrid.Children.Add(mButtonActive);

            mButtonClose.SetValue(Grid.ColumnProperty, 1);
            mButtonClose.SetValue(Grid.RowProperty, 0);
            mButtonClose.Margin = new Thickness(0, 60, 0, 0);
            mButtonClose.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            mMainGrid.Children.Add(mButtonClose);

            mButtonConfrim.SetValue(Grid.ColumnProperty, 1);
            mButtonConfrim.SetValue(Grid.RowProperty, 1);
            mButtonConfrim.Margin = new Thickness(10);
            mMainGrid.Children.Add(mButtonConfrim);

            //设置窗体
            this.Content = mMainGrid;

            //设置按钮
            mButtonActive.Content = "激活(A)";
            mButtonActive.Width = 130;
            mButtonActive.Height = 28;
            mButtonClose.Content = "关闭窗口(C)";
            mButtonClose.Width = 130;
            mButtonClose.Height = 28;
            mButtonConfrim.Content = "确定";
            mButtonConfrim.Width = 130;
            mButtonConfrim.Height = 28;

            //设置数据表格
            mDataGrid.Background = Brushes.White;
            mDataGrid.SetValue(DataGrid.HorizontalGridLinesBrushProperty, Brushes.LightGray);
            mDataGrid.SetValue(DataGrid.VerticalGridLinesBrushProperty, Brushes.LightGray);

            //添加事件
            mButtonConfrim.Click += mButtonConfrim_Click;
            mButtonClose.Click += mButtonClose_Click;
            mButtonActive.Click += mButtonActive_Click;

            //设置事件
            mDataGrid.ItemsSource = mShowList;
            InitData();

        }

        //自定义成员方法
        private DataGrid InitDataGrid()
        {
            // A read-only grid with one star-sized column bound to Title; because it is the only
            // column, it fills the grid's width.
            DataGrid ret = new DataGrid();
            ret.IsReadOnly = true;
            ret.AutoGenerateColumns = false;
            ret.CanUserResizeColumns = false;

            DataGridTextColumn column1 = new DataGridTextColumn()
            {
                Binding = new System.Windows.Data.Binding("Title"),
                Header = "名称",
                Width = new DataGridLength(436, DataGridLengthUnitType.Star)
            };
            ret.Columns.Add(column1);
            return ret;
        }

        ObservableCollection<WindowListData> mShowList = new ObservableCollection<WindowListData>();

        private void InitData()
        {
            WindowListData TempWindowListData;
            WindowListData selectedWindowListData = null;

            // Only items that are DocumentContent are listed; the one that is the dock manager's
            // active content is selected at the start.
            ItemCollection items = Global.MainForm.DocumentHost.Items;
            DocumentContent tempdocument;
            foreach (var item in items)
            {
                tempdocument = item as DocumentContent;
                if (tempdocument != null)
                {
                    TempWindowListData = new WindowListData();
                    TempWindowListData.Document = tempdocument;
                    TempWindowListData.Title = tempdocument.Title;
                    mShowList.Add(TempWindowListData);
                    if (tempdocument == Global.MainForm.dockManager.ActiveContent)
                        selectedWindowListData = TempWindowListData;
                    // Lets document_Closed remove this row when the document closes.
                    tempdocument.Closed += document_Closed;
                }
            }
            if (selectedWindowListData != null)
                mDataGrid.SelectedItem = selectedWindowListData;
        }

        /// <summary>
        /// Removes the first entry whose Document is the same object as the sender and then stops.
        /// </summary>
        private void document_Closed(object sender, EventArgs e)
        {
            for (int i = 0; i < mShowList.Count; i++)
            {
                var entry = mShowList[i];
                if (sender == entry.Document)
                {
                    mShowList.Remove(entry);
                    return;
                }
            }
        }

        //事件
        private void mButtonActive_Click(object sender, RoutedEventArgs e)
        {
            // Does nothing when no row is selected.
            var temp = mDataGrid.SelectedItem as WindowListData;
            if (temp != null)
            {
                temp.Document.Activate();
            }
        }

        private void mButtonClose_Click(object sender, RoutedEventArgs e)
        {
            var temp = mDataGrid.SelectedItem as WindowListData;
            if (temp != null)
            {
                // Closing raises the document's Closed event, and document_Closed then removes its
                // row.
                temp.Document.Close();
            }
        }

        private void mButtonConfrim_Click(object sender, RoutedEventArgs e)
        {
            // OK only closes the dialog; activating and closing documents happen through the other
            // buttons.
            this.Close();
        }
    }
}
