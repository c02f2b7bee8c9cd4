/*
 * Text box with a "..." button overlaid at its right end in one Grid cell. The button is shown
 * only while the text box has focus. Pressing the button takes focus from the text box, so
 * LostFocus fires first. LostFocus raises ButtonClick when MouseEnter and MouseLeave report the
 * pointer over the button, and then hides the button. OpenNewWindow lets handlers open a modal
 * dialog owned by the window that contains this control.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WELVEMEX;
using CIRPub;

namespace Monitor.UI
{
    /// <summary>
    /// 带按钮的MonitorTextBox控件，继至UserControl
    /// </summary>
    public class MonitorTextBoxButton : UserControl
    {
        private CIRButton mButton;
        private MonitorTextBox mTextBox;
        //是否鼠标在按钮上
        private bool isMouseInButton = false;
        //持有主容器
        private Grid mMainGird;
        public event EventHandler ButtonClick;

        private void InitContext()
        {
            mMainGird = new Grid();
            // The height matches the control height of 22 set below, so the button fills the row
            // next to the text.
            mButton = new CIRButton()
            {
                Width = 32,
                Height = 22
            };
            mTextBox = new MonitorTextBox();
            mTextBox.HorizontalAlignment = HorizontalAlignment.Left;
            mButton.HorizontalAlignment = HorizontalAlignment.Right;
            //添加子控件
            mMainGird.Children.Add(mTextBox);
            mMainGird.Children.Add(mButton);
            //加载主窗口
            this.Content = mMainGird;
            this.Height = 22;
            mButton.Content = "...";
            // Hidden keeps the button's layout slot, so showing it on focus does not shift the
            // text box.
            mButton.Visibility = Visibility.Hidden;
            mButton.MouseEnter += new MouseEventHandler(mButton_MouseEnter);
            mButton.MouseLeave += new MouseEventHandler(mButton_MouseLeave);
            mTextBox.GotFocus += new RoutedEventHandler(mTextBox_GotFocus);
            mTextBox.LostFocus += new RoutedEventHandler(mTextBox_LostFocus);
        }
        //引发事件
        private void OnButtonClick(object sender, EventArgs e)
        {
            // Copy-free null check; with no subscribers the click is ignored.
            if (ButtonClick != null)
            {
                ButtonClick(sender, e);
            }
        }
        void mButton_MouseLeave(object sender, MouseEventArgs e)
        {
            isMouseInButton = false;
        }

        void mButton_MouseEnter(object sender, MouseEventArgs e)
        {
            isMouseInButton = true;
        }

        /// <summary>
        /// This is where ButtonClick actually comes from, not the button's own Click. So the event
        /// also fires when focus leaves by any other means while the pointer is over the button.
        /// </summary>
        void mTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            if (isMouseInButton == true)
            {
                // The sender is this whole control, not the inner button.
                OnButtonClick(this, EventArgs.Empty);
            }
            mButton.Visibility = Visibility.Hidden;
        }


        void mTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            mButton.Visibility = Visibility.Visible;

        }

        /// <summary>
        /// 获取设置控件的宽度
        /// </summary>
        public double BoxWidth
        {
            get { return this.Width; }
            // Both widths get the same value. Because the button is right-aligned in the same
            // cell, it covers the right 32 units of the text box.
            set
            {
                mTextBox.Width = value;
                this.Width = value;
            }
        }
        /// <summary>
        /// 设置只读属性
        /// </summary>
        public bool IsReadOnly
        {
            // Write-only. A read-only box can still get focus, so the button still appears.
            set
            {
                mTextBox.IsReadOnly = value;
            }
        }
        /// <summary>
        /// 内容属性
        /// </summary>
        public String Text
        {
            get { return mTextBox.Text; }
            set
            {
                mTextBox.Text = value;
            }
        }
        /// <summary>
        /// 弹出窗口
        /// </summary>
        public bool? OpenNewWindow(Window openWindow)
        {
            // A null window gives false instead of opening anything. Otherwise the dialog's result
            // is returned, which can itself be null.
            if (openWindow == null)
            {
                return false;
            }
            // Making the containing window the owner keeps the dialog above it while it is modal.
            openWindow.Owner = Window.GetWindow(this);
            return openWindow.ShowDialog();
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        public MonitorTextBoxButton()
        {
            InitContext();
        }
    }
}
