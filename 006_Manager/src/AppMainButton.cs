using System.Windows;
using System.Windows.Controls;
using WELVEMEX;

namespace Manager
{
    /// <summary>
    /// 主窗体导航按钮: a selectable button of the main window whose Tag holds the relative URI of
    /// the page that FrameNavigatingCommand opens in the main frame.
    /// </summary>
    public class AppMainButton : UserControlButtonBase
    {
        TextBlock mTextBlock = new TextBlock();

        /// <summary>
        /// 按钮文字
        /// </summary>
        public string Text
        {
            get { return mTextBlock.Text; }
            set { mTextBlock.Text = value; }
        }

        public AppMainButton()
        {
            // Selection must be allowed, or IsSelect set by the navigation command is ignored.
            HasSelect = true;
            mTextBlock.Margin = new Thickness(12, 6, 12, 6);
            mTextBlock.VerticalAlignment = VerticalAlignment.Center;
            Child = mTextBlock;
        }
    }
}
