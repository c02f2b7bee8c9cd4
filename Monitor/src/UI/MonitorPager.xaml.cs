/*
 * Pages a DataGrid: the control builds its page-size box, counters and navigation buttons in code,
 * and each refresh raises DataRefreshing so a handler can supply one page of data. Refresh stores
 * the requested page and page size, then OnDataRefreshing reads the handler's results back from
 * the event arguments, recomputes the page count, binds the data to the grid and enables or
 * disables the navigation buttons. The navigation buttons move CurrentPage and refresh, while the
 * two text boxes only validate and store their values for the next refresh.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System;
using CIRPub;
using WELVEMEX;
using CIRResources;

public delegate void DataRefreshEventHandler(object sender, DataRefreshEventArgs e);

namespace Monitor.UI
{
    /// <summary>
    /// 分页控件
    /// </summary>
    public class MonitorPager : UserControl
    {
        #region 申明变量

        /// <summary>
        /// Upper limit for a page size typed into the size box; larger entries are clamped to it.
        /// </summary>
        private const int maxRowsPerPage = 999;

        private int rowsPerPage; //每页记录条数
        private int defaultBeginPage; //默认首页页码
        private int currentPage; //当前页
        private int pageCount; //总页数
        private int rowCount; //总记录条数
        /// <summary>
        /// Sent to handlers with every refresh; the grid's selection afterwards comes from the
        /// value left in the arguments.
        /// </summary>
        private int selectedIndex;//项选中下标

        private MonitorTextBox textBoxRowsPerPage;
        private UserContrlPageButton buttonRefresh;
        private MonitorTextBlock textBlockRowCount;
        private UserContrlPageButton buttonFirst;
        private UserContrlPageButton buttonPrevious;
        private MonitorTextBox textBoxCurrentPage;
        private MonitorTextBlock textBlockPageCount;
        private UserContrlPageButton buttonNext;
        private UserContrlPageButton buttonLast;

        /// <summary>
        /// Supplied from outside through MDataGrid and not placed in this control's content; it
        /// must be set before any refresh or SelectedIndex write.
        /// </summary>
        private DataGrid mDataGrid;
        /// <summary>
        /// Empty list created in InitializeComponent and passed as the data source in every
        /// refresh's arguments.
        /// </summary>
        private object mDataSource;

        /// <summary>
        /// 分页控件每页显示记录数
        /// </summary>
        public int RowsPerPage
        {
            get
            {
                return rowsPerPage;
            }
            set
            {
                rowsPerPage = value;
                // Writing the text box raises its TextChanged handler when the text changes, which
                // parses the value again and resets the current page to 1.
                textBoxRowsPerPage.Text = rowsPerPage.ToString();
            }
        }

        /// <summary>
        /// 设置默认首页页数
        /// </summary>
        public int DefaultBeginPage
        {
            set
            {
                // Page the CurrentPage setter falls back to when asked for a page past the count.
                defaultBeginPage = value;
            }
        }

        /// <summary>
        /// 当前页
        /// </summary>
        public int CurrentPage
        {
            get
            {
                return currentPage;
            }
            set
            {
                // A page count of 0 means nothing is loaded, so any page is accepted; e.g. with 3
                // pages, setting 5 shows an alert and falls back to the default begin page,
                // normally 1.
                if (pageCount != 0 && value > pageCount)
                {
                    CIRMessageBox.ShowAlert("设置当前数据页时发生了错误。指定的数据页不存在。");
                    this.CurrentPage = defaultBeginPage;
                    return;
                }

                currentPage = value;
                textBoxCurrentPage.Text = currentPage.ToString();
            }
        }

        /// <summary>
        ///根据显示领域的记录数 (每页记录数) 自动计算出的总页数
        /// </summary>
        public int PageCount
        {
            get
            {
                return pageCount;
            }
            set
            {
                pageCount = value;
                this.textBlockPageCount.Text = pageCount.ToString();
            }
        }

        /// <summary>
        /// 领域的总的记录数
        /// </summary>
        public int RowCount
        {
            get
            {
                return rowCount;
            }
            set
            {
                rowCount = value;
                this.textBlockRowCount.Text = rowCount.ToString();
            }
        }

        /// <summary>
        /// 选择下标
        /// </summary>
        public int SelectedIndex
        {
            set
            {
                this.selectedIndex = value;
                this.mDataGrid.SelectedIndex = this.selectedIndex;
            }
            get
            {
                return this.selectedIndex;
            }
        }

        /// <summary>
        /// DataGrid
        /// </summary>
        public DataGrid MDataGrid
        {
            set
            {
                this.mDataGrid = value;
            }
            get
            {
                return this.mDataGrid;
            }
        }
        #endregion

        #region 申明委托事件

        /// <summary>
        /// Handlers receive the page number, page size, row count, data source and selected index,
        /// and must leave a non-null DataSource in the arguments for the grid to be rebound.
        /// </summary>
        public event DataRefreshEventHandler DataRefreshing;

        /// <summary>
        /// 页面刷新事件
        /// </summary>
        /// <param name="e"></param>
        private void OnDataRefreshing(DataRefreshEventArgs e)
        {
            // With no handler attached nothing is recomputed and the grid's selection is left
            // alone.
            if (DataRefreshing != null)
            {
                DataRefreshing(this, e);
                if (e.DataSource != null && e.RowCount > 0)
                {
                    // RowsPerPage is written before CurrentPage because its text box handler
                    // resets the page to 1; assigning e.CurrentPage afterwards keeps the requested
                    // page.
                    this.RowsPerPage = e.RowsPerPage;
                    this.RowCount = e.RowCount;
                    // Page count is rounded up, e.g. 25 rows at 10 per page gives 3 pages. It is
                    // set before the current page, which is checked against it.
                    decimal pageTemp = ((decimal)this.RowCount);
                    this.PageCount = Convert.ToInt32(decimal.Ceiling(pageTemp / (decimal)this.RowsPerPage));
                    this.CurrentPage = e.CurrentPage;
                    this.mDataGrid.ItemsSource = e.DataSource as System.Collections.IEnumerable;

                    // First and Previous are disabled only on page 1, Next and Last only on the
                    // last page; e.g. page 3 of 3 enables First and Previous and disables Next and
                    // Last.
                    this.buttonPrevious.IsEnabled = this.currentPage == 1 ? false : true;
                    this.buttonFirst.IsEnabled = this.buttonPrevious.IsEnabled;

                    this.buttonNext.IsEnabled = this.currentPage == this.pageCount ? false : true;
                    this.buttonLast.IsEnabled = this.buttonNext.IsEnabled;
                }
                else if (e.DataSource != null && e.RowCount == 0)
                {
                    // A source with no rows shows page 1, a page count of 0 (0 divided by any size
                    // rounds up to 0) and disables all four navigation buttons.
                    this.CurrentPage = 1;
                    this.RowsPerPage = e.RowsPerPage;
                    this.RowCount = e.RowCount;
                    decimal pageTemp = ((decimal)this.RowCount);
                    this.PageCount = Convert.ToInt32(decimal.Ceiling(pageTemp / (decimal)this.RowsPerPage));
                    this.mDataGrid.ItemsSource = e.DataSource as System.Collections.IEnumerable;

                    this.buttonPrevious.IsEnabled = false;
                    this.buttonFirst.IsEnabled = this.buttonPrevious.IsEnabled;

                    this.buttonNext.IsEnabled = false;
                    this.buttonLast.IsEnabled = this.buttonNext.IsEnabled;
                }

                // Runs whenever a handler is attached, even when neither branch matched; with a
                // null DataSource the grid keeps its items but still takes the selected index from
                // the arguments.
                this.mDataGrid.SelectedIndex = e.SelectedIndex;

            }
        }
        #endregion

        #region 按钮事件
        /// <summary>
        /// 转到尾页按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonLastClick(Object sender, EventArgs e)
        {
            // Acts only when not already on the last page, so with a page count of 0 the button
            // does nothing.
            if (this.currentPage < this.pageCount)
            {
                this.CurrentPage = this.pageCount;
                this.Refresh();
            }
        }

        /// <summary>
        /// 下一页按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonNextClick(Object sender, EventArgs e)
        {
            // A page count of 0 still allows moving forward, since the CurrentPage setter checks
            // no upper bound then.
            if (this.currentPage < this.pageCount || this.pageCount == 0)
            {
                this.CurrentPage += 1;
                this.Refresh();
            }
        }

        /// <summary>
        /// 上一页按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonPreviousClick(Object sender, EventArgs e)
        {
            if (this.currentPage > 1)
            {
                this.CurrentPage -= 1;
                this.Refresh();
            }
        }

        /// <summary>
        /// 首页按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonFirstClick(Object sender, EventArgs e)
        {
            if (this.currentPage > 1)
            {
                this.CurrentPage = 1;
                this.Refresh();
            }
        }

        private void buttonRefreshClick(Object sender, EventArgs e)
        {
            this.Refresh();
        }
        #endregion

        #region 文本框事件
        /// <summary>
        /// 页面记录数文本框事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBoxRowsPerPage_TextChanged(object sender, TextChangedEventArgs e)
        {
            MonitorTextBox txt = sender as MonitorTextBox;
            if (txt == null) return;

            // Non-numeric, zero or negative text keeps the current page size and values above 999
            // are clamped; e.g. with size 10, "abc" keeps 10 and "2000" gives 999.
            int result = this.ToInt(txt.Text, this.rowsPerPage);
            if (result > maxRowsPerPage)
            {
                result = maxRowsPerPage;
            }

            // Writing RowsPerPage puts the clamped value back into the text box; the reset to page
            // 1 reaches the grid only at the next refresh.
            this.RowsPerPage = result;

            this.CurrentPage = 1;
        }
        /// <summary>
        /// 当前页文本框事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBoxCurrentPage_TextChanged(object sender, TextChangedEventArgs e)
        {
            MonitorTextBox txt = sender as MonitorTextBox;
            if (txt == null) return;

            // Invalid or non-positive text falls back to the page count, larger values are clamped
            // to it, and 0 becomes 1; e.g. with 3 pages both "7" and "x" give 3, and with 0 pages
            // any input gives 1.
            int result = this.ToInt(txt.Text, this.pageCount);
            if (result > this.pageCount)
            {
                result = this.pageCount;
            }
            if (result == 0)
            {
                result += 1;
            }

            this.CurrentPage = result;
        }
        #endregion

        #region 本地方法

        /// <summary>
        /// 初始化桩控件
        /// </summary>
        private void InitializeComponent()
        {
            mDataSource = new List<object>();

            StackPanel sp = new StackPanel() { Margin = new Thickness(0, 3, 10, 0) };

            MonitorTextBlock textBlockLabelRows = new MonitorTextBlock() { Text = "每页记录数:", VerticalAlignment = VerticalAlignment.Center };

            textBoxRowsPerPage = new MonitorTextBox()
            {
                Height = 18,
                Width = 26,
                VerticalContentAlignment = VerticalAlignment.Center,
                Margin = new Thickness(2, 0, 0, 0)
            };

            buttonRefresh = new UserContrlPageButton(ECommonICON.BMPagerRefresh)
            {
                ToolTip = "刷新",
                Margin = new Thickness(4, 0, 0, 0)
            };

            MonitorTextBlock textBlockLabelRowCount = new MonitorTextBlock() { Text = "总记录数:", VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(4, 0, 0, 0) };
            textBlockRowCount = new MonitorTextBlock() { VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(2, 0, 0, 0) };

            buttonFirst = new UserContrlPageButton(ECommonICON.BMPagerFirstPage)
            {
                ToolTip = "首页",
                Margin = new Thickness(8, 0, 0, 0)
            };

            buttonPrevious = new UserContrlPageButton(ECommonICON.BMPagerPrevPage)
            {
                ToolTip = "上一页",
            };

            MonitorTextBlock textBlockLabelPreFix = new MonitorTextBlock() { Text = "第", VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(8, 0, 0, 0) };

            textBoxCurrentPage = new MonitorTextBox()
            {
                Height = 18,
                Width = 26,
                VerticalContentAlignment = VerticalAlignment.Center,
                Margin = new Thickness(2, 0, 0, 0)
            };

            MonitorTextBlock textBlockLabelPostFix = new MonitorTextBlock() { Text = "页", VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(2, 0, 0, 0) };
            MonitorTextBlock textBlockLabelTotalPage = new MonitorTextBlock() { Text = " 共", VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(6, 0, 0, 0) };
            textBlockPageCount = new MonitorTextBlock() { VerticalAlignment = VerticalAlignment.Center };
            MonitorTextBlock textBlockLabelTotalPagePostFix = new MonitorTextBlock() { Text = "页", VerticalAlignment = VerticalAlignment.Center };

            buttonNext = new UserContrlPageButton(ECommonICON.BMPagerNextPage)
            {
                ToolTip = "下一页",
                Margin = new Thickness(8, 0, 0, 0)
            };

            buttonLast = new UserContrlPageButton(ECommonICON.BMPagerLastPage)
            {
                ToolTip = "转到尾页"
            };

            sp.Orientation = Orientation.Horizontal;
            sp.HorizontalAlignment = HorizontalAlignment.Right;
            sp.FlowDirection = System.Windows.FlowDirection.LeftToRight;
            sp.Children.Add(textBlockLabelRows);
            sp.Children.Add(textBoxRowsPerPage);
            sp.Children.Add(buttonRefresh);
            sp.Children.Add(textBlockLabelRowCount);
            sp.Children.Add(textBlockRowCount);
            sp.Children.Add(buttonFirst);
            sp.Children.Add(buttonPrevious);
            sp.Children.Add(textBlockLabelPreFix);
            sp.Children.Add(textBoxCurrentPage);
            sp.Children.Add(textBlockLabelTotalPagePostFix);
            sp.Children.Add(textBlockLabelTotalPage);
            sp.Children.Add(textBlockPageCount);
            sp.Children.Add(textBlockLabelPostFix);
            sp.Children.Add(buttonNext);
            sp.Children.Add(buttonLast);

            this.Content = sp;

            buttonRefresh.Click += new EventHandler(buttonRefreshClick);
            buttonFirst.Click += new EventHandler(buttonFirstClick);
            buttonPrevious.Click += new EventHandler(buttonPreviousClick);
            buttonNext.Click += new EventHandler(buttonNextClick);
            buttonLast.Click += new EventHandler(buttonLastClick);
            textBoxCurrentPage.TextChanged += new TextChangedEventHandler(textBoxCurrentPage_TextChanged);
            textBoxRowsPerPage.TextChanged += new TextChangedEventHandler(textBoxRowsPerPage_TextChanged);
        }

        /// <summary>
        /// 字符转正整型
        /// </summary>
        /// <param name="s"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        private int ToInt(string s, int defaultValue)
        {
            try
            {
                // Convert.ToInt32 maps null to 0, which then takes the default, and its format and
                // overflow exceptions are caught and also return the default; e.g. "-4", "" and
                // "abc" all give defaultValue.
                int result = Convert.ToInt32(s);
                if (result <= 0)
                {
                    result = defaultValue;
                }
                return result;
            }
            catch
            {
                return defaultValue;
            }
        }

        #endregion

        #region 公开方法

        /// <summary>
        /// 刷新页面,触发DataRefreshing事件，并将执行结果(数据集)绑定到DataGrid控件上
        /// </summary>
        public void Refresh()
        {
            this.Refresh(this.currentPage, this.rowsPerPage);
        }

        /// <summary>
        /// 刷新页面,触发DataRefreshing事件，并将执行结果(数据集)绑定到DataGrid控件上
        /// </summary>
        /// <param name="currentPage">要显示的页码</param>
        public void Refresh(int currentPage)
        {
            this.Refresh(currentPage, this.rowsPerPage);
        }

        /// <summary>
        /// 刷新页面,触发DataRefreshing事件，并将执行结果(数据集)绑定到DataGrid控件上
        /// 同时按rowsPerPage进行刷新
        /// </summary>
        /// <param name="currentPage">要显示的页码</param>
        /// <param name="rowsPerPage">每页记录数</param>
        public void Refresh(int currentPage, int rowsPerPage)
        {
            // The fields are written directly, skipping the setters, so the text boxes and the
            // page-range check apply only when OnDataRefreshing writes the handler's results
            // through the properties.
            this.currentPage = currentPage;
            this.rowsPerPage = rowsPerPage;

            //触发按分页事件
            OnDataRefreshing(new DataRefreshEventArgs(this.currentPage, this.rowsPerPage, ref rowCount, mDataSource, this.selectedIndex));
        }
        #endregion

        #region 构造函数

        /// <summary>
        ///构造函数
        /// </summary>
        public MonitorPager()
        {
            // Must run first because the property setters below write to the controls it creates.
            InitializeComponent();

            rowsPerPage = 10;//默认初始每页显示记录数
            defaultBeginPage = 1; //默认首页

            //如没有设置当前页则将当前页设置为默认首页
            if ((this.textBoxCurrentPage.Text != ""))
            {
                this.CurrentPage = ToInt(this.textBoxCurrentPage.Text, 1);
            }
            else
            {
                this.CurrentPage = this.defaultBeginPage;
            }

            // Unless the labels already hold positive numbers, the page and row counts start at 0,
            // so the CurrentPage setter accepts any page until a refresh sets them.
            this.PageCount = ToInt(this.textBlockPageCount.Text, 0);
            this.RowCount = ToInt(this.textBlockRowCount.Text, 0);

            this.RowsPerPage = ToInt(this.textBoxRowsPerPage.Text, this.rowsPerPage);
        }
        #endregion
    }
}
