using System.Windows;
using WELVEMEX;

namespace Manager
{
    /// <summary>
    /// 主窗体导航按钮: a selectable text button of the main window whose Tag holds the relative URI
    /// of the page that FrameNavigatingCommand opens in the main frame.
    /// </summary>
    public class AppMainButton : UserControlTextButton
    {
        public AppMainButton()
        {
            // Selection must be allowed, or IsSelect set by the navigation command is ignored.
            HasSelect = true;
            Padding = new Thickness(12, 6, 12, 6);
        }
    }
}
