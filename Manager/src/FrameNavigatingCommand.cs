/*
 * Marks the button given through CurrAppMainButton as selected and navigates the main window's
 * frame to the page path stored in that button's Tag.
 */
using WELVEMEX;
using System;

namespace Manager
{
    /// <summary>
    /// 导航至当前主按钮内容
    /// </summary>
    public class FrameNavigatingCommand : AdminCommand
    {
        AppMainButton mCurrAppMainButton;
        public AppMainButton CurrAppMainButton { set { this.mCurrAppMainButton = value; } }
        public FrameNavigatingCommand()
        {
            this.WaitText = "正在切换页面内容";
        }
        protected override void RunWithReport()
        {
            // With no button set, a run changes nothing: no selection and no navigation.
            if (mCurrAppMainButton == null)
            {
                return;
            }
            mCurrAppMainButton.IsSelect = true;
            // Tag must be non-null and its text a relative URI; with UriKind.Relative an absolute
            // string throws UriFormatException.
            Global.MainForm.frame.NavigationService.Navigate(new Uri(mCurrAppMainButton.Tag.ToString(), UriKind.Relative));
        }
    }
}
