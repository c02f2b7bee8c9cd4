/*
 * Puts minimise, restore and close buttons into three grid columns. A click on any of them is
 * raised again as this grid's single Click event. The event data carries the clicked button's
 * style, so one handler can tell the three buttons apart. IsShow shows or hides all three buttons
 * together, and the grid starts with them hidden.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace WPF.MDI
{
    public class MaximizedButtonGrid:Grid
    {
        private bool mIsShow = false;
        /// <summary>
        /// 显示/隐藏按钮图标
        /// </summary>
        public bool IsShow
        {
            get { return mIsShow; }
            // The setter updates the buttons even when the value does not change. Hidden still
            // keeps their layout space, unlike Collapsed.
            set
            {
                if (value)
                {
                    mMinButtoncs.Visibility = Visibility.Visible;
                    mRestoreButtoncs.Visibility = Visibility.Visible;
                    mCloseButtoncs.Visibility = Visibility.Visible;
                }
                else
                {
                    mMinButtoncs.Visibility = Visibility.Hidden;
                    mRestoreButtoncs.Visibility = Visibility.Hidden;
                    mCloseButtoncs.Visibility = Visibility.Hidden;
                }
                mIsShow = value;
            }
        }
        /// <summary>
        /// 最小化按钮
        /// </summary>
        MaximizedButtoncs mMinButtoncs = new MaximizedButtoncs() { ButtonStyle = ButonStyles.MaximizedMinimize, ToolTip = "最小化" };
        /// <summary>
        /// 还原按钮
        /// </summary>
        MaximizedButtoncs mRestoreButtoncs = new MaximizedButtoncs() { ButtonStyle = ButonStyles.MaximizedRestore,ToolTip="还原" };
        /// <summary>
        /// 关闭按钮
        /// </summary>
        MaximizedButtoncs mCloseButtoncs = new MaximizedButtoncs() { ButtonStyle = ButonStyles.MaximizedClose ,ToolTip="关闭"};
        /// <summary>
        /// 按钮_Click  事件
        /// </summary>
        public event EventHandler Click;
        /// <summary>
        /// Each button's column is set to 0, 1 or 2, which gives the left-to-right order minimise,
        /// restore, close.
        /// </summary>
        public MaximizedButtonGrid()
        {
            ColumnDefinitions.Add(new ColumnDefinition());
            ColumnDefinitions.Add(new ColumnDefinition());
            ColumnDefinitions.Add(new ColumnDefinition());
            mMinButtoncs.SetValue(Grid.ColumnProperty, 0);
            this.Children.Add(mMinButtoncs);
            mMinButtoncs.Click += new RoutedEventHandler(mMinButtoncs_Click);
            mRestoreButtoncs.SetValue(Grid.ColumnProperty, 1);
            this.Children.Add(mRestoreButtoncs);
            mRestoreButtoncs.Click += new RoutedEventHandler(mRestoreButtoncs_Click);
            mCloseButtoncs.SetValue(Grid.ColumnProperty, 2);
            mCloseButtoncs.Click += new RoutedEventHandler(mCloseButtoncs_Click);
            this.Children.Add(mCloseButtoncs);
            // Setting IsShow runs its setter, so the buttons start hidden. Setting only the field
            // would leave them visible.
            IsShow = false;
        }

        void mCloseButtoncs_Click(object sender, RoutedEventArgs e)
        {
            EventMaximizedButtonArgs lArgs = new EventMaximizedButtonArgs();
            lArgs.MButonStyle = ButonStyles.MaximizedClose;
            // The null check skips raising the event when nothing is subscribed. The sender is
            // this grid, not the inner button, and the style in the event data is what tells the
            // buttons apart.
            if (Click != null)
            {
                Click(this, lArgs);
            }
        }

        void mRestoreButtoncs_Click(object sender, RoutedEventArgs e)
        {
            EventMaximizedButtonArgs lArgs = new EventMaximizedButtonArgs();
            lArgs.MButonStyle = ButonStyles.MaximizedRestore;
            if (Click != null)
            {
                Click(this, lArgs);
            }
        }

        void mMinButtoncs_Click(object sender, RoutedEventArgs e)
        {
            EventMaximizedButtonArgs lArgs = new EventMaximizedButtonArgs();
            lArgs.MButonStyle = ButonStyles.MaximizedMinimize;
            if (Click != null)
            {
                Click(this, lArgs);
            }
        }
    }
}
