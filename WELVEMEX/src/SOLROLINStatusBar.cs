/*
 * Builds a dark status bar whose left item shows a text message and whose right item holds a grid
 * with a 100 by 16 progress bar, a 16-pixel icon and an editor readout of row, column, character
 * and Ins/OVR mode. Write-only boolean properties switch each part between Visible and Collapsed.
 * SetWaitText puts up a message and calls CIRApplication.SetWait with true and an optional sender.
 * SetProgress moves the bar toward a clamped target one step at a time while pumping events. Reset
 * restores the idle text, hides the right-hand parts and calls SetWait with false and the stored
 * sender.
 */
using CIRPub;
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;


namespace WELVEMEX
{
    /// <summary>
    /// 状态栏控件
    /// </summary>
    public class CIRStatusBar : StatusBar
    {
        /// <summary>
        /// Write-only; the text goes to the label item, which applies it through its dispatcher.
        /// </summary>
        public string HeaderText  //状态提示信息
        {
            set { mSOLROLINLabelStatusBarItem.HeaderText = value; }
        }

        /// <summary>
        /// Uses Collapsed rather than Hidden, so a hidden part also gives up its layout space; the
        /// other IsShow setters follow the same pattern.
        /// </summary>
        public bool IsShowHeaderText //显示或隐藏状态提示信息
        {
            set { mSOLROLINLabelStatusBarItem.Visibility = value == true ? Visibility.Visible : Visibility.Collapsed; }
        }

        public bool IsShowICON
        {
            set { mCIRICONStatusBarItem.Visibility = value == true ? Visibility.Visible : Visibility.Collapsed; }
        }

        public bool IsShowProgressBar   //显示或隐藏进度条
        {
            set { mSOLROLINProgressBarStatusBarItem.Visibility = value == true ? Visibility.Visible : Visibility.Collapsed; }
        }

        public bool IsShowEditor   //显示或隐藏编辑器状态栏
        {
            set { mSOLROLINEditorStatusBarItem.Visibility = value == true ? Visibility.Visible : Visibility.Collapsed; }
        }

        private SOLROLINLabelStatusBarItem mSOLROLINLabelStatusBarItem;
        private SOLROLINProgressBarStatusBarItem mSOLROLINProgressBarStatusBarItem;
        private CIRICONStatusBarItem mCIRICONStatusBarItem;
        private SOLROLINEditorStatusBarItem mSOLROLINEditorStatusBarItem;   //编辑器状态

        /// <summary>
        /// The setter only replaces the field: the item already placed in the grid stays there, and
        /// later IsShowEditor calls act on the new object instead.
        /// </summary>
        public SOLROLINEditorStatusBarItem MEditorStatusBarItem
        {
            get { return mSOLROLINEditorStatusBarItem; }
            set { mSOLROLINEditorStatusBarItem = value; }
        }

        /// <summary>
        /// Stored by SetWaitText, passed back to CIRApplication.SetWait with false in Reset, then
        /// cleared.
        /// </summary>
        object mSender;//进度栏可以是发送者

        /// <summary>
        /// 设置提示信息
        /// </summary>
        /// <param name="text"></param>
        public void SetWaitText(string text)
        {
            // Same as the two-argument overload with no sender.
            SetWaitText(text, null);
        }

        /// <summary>
        /// 设置当前进度值
        /// (使用渐变进度)
        /// </summary>
        /// <param name="p"></param>
        public void SetProgress(int p)
        {
            // Without a progress item nothing happens, not even showing the bar.
            if (mSOLROLINProgressBarStatusBarItem == null) return;

            // Clamps the request into 0–100: -5 gives 0, 130 gives 100, and 40 stays 40.
            int target = 0;
            if (p < 0)
            {
                target = 0;
            }
            else if (p > 100)
            {
                target = 100;
            }
            else
            {
                target = p;
            }

            IsShowProgressBar = true;

            // Pumps pending events so the bar that was just made visible can render before
            // stepping starts.
            CIRApplication.DoEvents();
            // The fractional part of Value is dropped, and the loop runs target minus current
            // times, with one unit and one event pump each time: from 30 to 70 that is 40 steps. A
            // target of 40 with the bar at 70 gives a negative count, so the bar never moves
            // backward here.
            int current = (int)mSOLROLINProgressBarStatusBarItem.MProgressBar.Value;
            for (int i = 0; i < target - current; i++)
            {

                mSOLROLINProgressBarStatusBarItem.MProgressBar.Value += 1;
                CIRApplication.DoEvents();
            }
            // Reaching 100 ends a run: the bar is hidden and emptied so the next run counts up
            // from 0. A request above 100 is clamped first, so it also ends the run.
            if (target == 100)
            {
                IsShowProgressBar = false;
                mSOLROLINProgressBarStatusBarItem.MProgressBar.Value = 0;
                CIRApplication.DoEvents();
            }
        }

        /// <summary>
        /// 创建一个进度栏
        /// </summary>
        /// <param name="text">进度栏的信息</param>
        /// <param name="sender">发送者</param>
        public void SetWaitText(string text, object sender)
        {
            // The label text is set synchronously through the label's dispatcher before the wait
            // state is switched on.
            HeaderText = text;
            mSender = sender;

            // Paired with the SetWait(false, mSender) call in Reset, which receives the sender
            // stored here.
            CIRApplication.SetWait(true, mSender);
            CIRApplication.DoEvents();
        }

        /// <summary>
        /// 重设进度栏的状态
        /// </summary>
        public void Reset()
        {
            // Blocks the calling thread for 300 ms before anything is cleared; on the UI thread
            // this also holds the current display for that time.
            Thread.Sleep(300);

            HeaderText = "就绪";
            IsShowHeaderText = true;  //重置提示文字
            // Back to the idle layout: only the text is shown, and the editor, icon and progress
            // parts are collapsed.
            IsShowEditor = false;
            IsShowICON = false;
            IsShowProgressBar = false;
            // Emptying the bar means the next SetProgress counts up from 0.
            mSOLROLINProgressBarStatusBarItem.MProgressBar.Value = 0;
            CIRApplication.SetWait(false,mSender);
            mSender = null;

            CIRApplication.DoEvents();
        }

        public CIRStatusBar()
        {
            Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#293955")); //背景色
            Foreground = Brushes.White;  //前景色
            FontSize = 12;

            //正文
            mSOLROLINLabelStatusBarItem = new SOLROLINLabelStatusBarItem();
            Items.Add(mSOLROLINLabelStatusBarItem);

            // The second item holds the progress bar, icon and editor readout in columns 0, 1 and
            // 2 of one grid, aligned to the right.
            StatusBarItem statusBarItem2 = new StatusBarItem();
            statusBarItem2.HorizontalContentAlignment = HorizontalAlignment.Right;
            Items.Add(statusBarItem2);

            Grid grid2 = new Grid();
            statusBarItem2.Content = grid2;
            grid2.ColumnDefinitions.Add(new ColumnDefinition());
            grid2.ColumnDefinitions.Add(new ColumnDefinition());
            grid2.ColumnDefinitions.Add(new ColumnDefinition());

            //进度条
            mSOLROLINProgressBarStatusBarItem = new SOLROLINProgressBarStatusBarItem();
            mSOLROLINProgressBarStatusBarItem.HorizontalAlignment = HorizontalAlignment.Right;
            grid2.Children.Add(mSOLROLINProgressBarStatusBarItem);
            Grid.SetColumn(mSOLROLINProgressBarStatusBarItem, 0);
            //图标
            mCIRICONStatusBarItem = new CIRICONStatusBarItem();
            mCIRICONStatusBarItem.HorizontalAlignment = HorizontalAlignment.Right;
            grid2.Children.Add(mCIRICONStatusBarItem);
            Grid.SetColumn(mCIRICONStatusBarItem, 1);
            //编辑器状态
            mSOLROLINEditorStatusBarItem = new SOLROLINEditorStatusBarItem();
            mSOLROLINEditorStatusBarItem.HorizontalAlignment = HorizontalAlignment.Right;
            grid2.Children.Add(mSOLROLINEditorStatusBarItem);
            Grid.SetColumn(mSOLROLINEditorStatusBarItem, 2);

            HeaderText = string.Empty;
            IsShowEditor = false;
            // Setting Hidden and then IsShowProgressBar = false leaves the bar Collapsed, because
            // the later assignment wins.
            mSOLROLINProgressBarStatusBarItem.Visibility = Visibility.Hidden;
            IsShowProgressBar = false;
            IsShowICON = false;
        }
    }

    /// <summary>
    /// 状态栏文本类型
    /// </summary>
    public class SOLROLINLabelStatusBarItem : StatusBarItem
    {
        /// <summary>
        /// Dispatcher.Invoke runs the assignment synchronously on the text block's thread and waits
        /// for it, so callers on other threads can set the text.
        /// </summary>
        public string HeaderText  //状态提示信息
        {
            set
            {
                mTextBlock.Dispatcher.Invoke(new Action(() =>
                {
                    mTextBlock.Text = value;
                }));
            }
        }

        TextBlock mTextBlock;

        public SOLROLINLabelStatusBarItem()
        {
            mTextBlock = new TextBlock();
            this.Content = mTextBlock;
        }
    }

    /// <summary>
    /// 状态栏进度条类型
    /// </summary>
    public class SOLROLINProgressBarStatusBarItem : StatusBarItem
    {
        private ProgressBar mProgressBar;

        public ProgressBar MProgressBar
        {
            get { return mProgressBar; }
        }

        public SOLROLINProgressBarStatusBarItem()
        {
            // A WPF ProgressBar defaults to a 0–100 range, which is the range SetProgress clamps
            // to.
            mProgressBar = new ProgressBar()
            {
                Width = 100,
                Height = 16,
            };
            this.Content = mProgressBar;
        }
    }

    /// <summary>
    /// 状态栏图标类型
    /// </summary>
    public class CIRICONStatusBarItem : StatusBarItem
    {
        private Image mImage;

        /// <summary>
        /// Write-only; the image is fixed at 16 by 16 pixels.
        /// </summary>
        public ImageSource ICONSource
        {
            set { mImage.Source = value; }
        }

        public CIRICONStatusBarItem()
        {
            mImage = new Image() { Width = 16, Height = 16 };
            this.Content = mImage;
        }
    }

    /// <summary>
    /// 状态栏编辑器类型
    /// </summary>
    public class SOLROLINEditorStatusBarItem : StatusBarItem
    {
        private TextBlock mTextRowNum = null;

        /// <summary>
        /// Written as plain decimal text beside the row caption; the caption itself is a separate
        /// text block.
        /// </summary>
        public int RowNum
        {
            set { mTextRowNum.Text = value.ToString(); }
        }

        private TextBlock mTextColNum = null;

        public int ColNum
        {
            set { mTextColNum.Text = value.ToString(); }
        }

        private TextBlock mTextCharLocal = null;

        public int CharLocal
        {
            set { mTextCharLocal.Text = value.ToString(); }
        }

        private TextBlock mTextInsOrOVR = null;
        /// <summary>
        /// True shows "Ins" and false shows "OVR"; this class does not track later presses of the
        /// Insert key.
        /// </summary>
        public bool InsOrOVR
        {
            set
            {
                if (value == true)
                {
                    mTextInsOrOVR.Text = "Ins";
                }
                else
                {
                    mTextInsOrOVR.Text = "OVR";
                }
            }
        }

        public SOLROLINEditorStatusBarItem()
        {
            Grid grid = new Grid();
            this.Content = grid;
            // Four fixed-width columns hold, in order, the row, column and character readouts and
            // the Ins/OVR mode.
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(92) });
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(92) });
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(100) });
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(36) });

            StackPanel stackPanel = new StackPanel() { Orientation = Orientation.Horizontal };
            grid.Children.Add(stackPanel);
            Grid.SetColumn(stackPanel, 0);
            TextBlock b1 = new TextBlock()
            {
                HorizontalAlignment = HorizontalAlignment.Right,
                VerticalAlignment = VerticalAlignment.Center,
                Text = "行",
            };
            stackPanel.Children.Add(b1);

            mTextRowNum = new TextBlock()
            {
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Center,
            };
            stackPanel.Children.Add(mTextRowNum);

            StackPanel stackPanel2 = new StackPanel() { Orientation = Orientation.Horizontal };
            grid.Children.Add(stackPanel2);
            Grid.SetColumn(stackPanel2, 1);
            TextBlock b2 = new TextBlock()
            {
                HorizontalAlignment = HorizontalAlignment.Right,
                VerticalAlignment = VerticalAlignment.Center,
                Text = "列"
            };
            stackPanel2.Children.Add(b2);

            mTextColNum = new TextBlock()
            {
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Center,
            };
            stackPanel2.Children.Add(mTextColNum);

            StackPanel stackPanel3 = new StackPanel() { Orientation = Orientation.Horizontal };
            grid.Children.Add(stackPanel3);
            Grid.SetColumn(stackPanel3, 2);
            TextBlock b3 = new TextBlock()
            {
                HorizontalAlignment = HorizontalAlignment.Right,
                VerticalAlignment = VerticalAlignment.Center,
                Text = "字符",
            };
            stackPanel3.Children.Add(b3);
            mTextCharLocal = new TextBlock()
            {
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Center,
            };
            stackPanel3.Children.Add(mTextCharLocal);
            mTextInsOrOVR = new TextBlock()
            {
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Center,
            };
            grid.Children.Add(mTextInsOrOVR);
            Grid.SetColumn(mTextInsOrOVR, 3);

            // Read once at construction: with Insert toggled on, the mode starts as "OVR",
            // otherwise as "Ins".
            InsOrOVR = !System.Windows.Input.Keyboard.IsKeyToggled(System.Windows.Input.Key.Insert);
        }
    }
}
