/*
 * Builds a two-row loading bar entirely in code: a title text across the top row, and a 500-pixel
 * progress bar beside a cancel button on the second row. The bar and button are exposed so callers
 * can set progress and hook the cancel click, and Title reads and writes the text block directly.
 * Everything is created once, by SetLayout in the constructor.
 */
using System.Windows;
using System.Windows.Controls;
using WELVEMEX;
using CIRComm;

namespace Manager
{
    /// <summary>
    /// 沉浸式加载界面
    /// </summary>
    public class LoadingInfo : UserControl
    {
        //进度指示
        ProgressBar mProgressBar;
        CIRButton btnCancel;
        CIRTextBlock mCIRTextBlock;
        //进度条
        public ProgressBar MProgressBar
        {
            get { return mProgressBar; }
            set { mProgressBar = value; }
        }
        //取消按钮
        public CIRButton BtnCancel
        {
            get { return btnCancel; }
            set { btnCancel = value; }
        }
        //标题
        public string Title
        {
            // Title depends on SetLayout having created the text block, which the constructor does
            // before anything else.
            get { return this.mCIRTextBlock.Text; }
            set { this.mCIRTextBlock.Text = value; }
        }
        //构造函数
        public LoadingInfo()
        {
            SetLayout();
        }
        /// <summary>
        /// 设置布局
        /// </summary>
        private void SetLayout()
        {
            Grid mGrid = new Grid();
            this.Content = mGrid;
            // Two fixed 24-pixel rows. Column 0 is 500 wide to match the progress bar, and column
            // 1 takes the remaining width for the cancel button.
            mGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(24) });
            mGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(24) });
            mGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(500) });
            mGrid.ColumnDefinitions.Add(new ColumnDefinition());

            mCIRTextBlock = new CIRTextBlock { Text = "", VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(10, 0, 0, 0) };
            mGrid.Children.Add(mCIRTextBlock);
            // Spanning both columns gives the title the full width of the control rather than only
            // the 500-pixel column.
            Grid.SetColumnSpan(mCIRTextBlock, 2);

            // The bar stays in column 0 by default and is moved to row 1; at height 16 it fits
            // inside the 24-pixel row.
            mProgressBar = new ProgressBar { Height = 16, Width = 500 };
            mGrid.Children.Add(mProgressBar);
            Grid.SetRow(mProgressBar, 1);

            // The button sits in row 1, column 1, pushed to the right edge with a 10-pixel gap
            // after the bar.
            btnCancel = new CIRButton { HorizontalAlignment = HorizontalAlignment.Right, Text = "取消", Margin = new Thickness(10, 0, 0, 0) };
            mGrid.Children.Add(btnCancel);
            Grid.SetColumn(btnCancel, 1);
            Grid.SetRow(btnCancel, 1);
        }
    }
}
