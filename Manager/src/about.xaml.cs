/*
 * Running the command opens the About window as a modal dialog centred on Global.MainForm;
 * ShowDialog returns only after the window closes.
 */
using System.Windows;
using System.Windows.Controls;

namespace Manager
{
    public class AboutCommand : AdminCommand
    {
        public AboutCommand()
        {
            WaitText = "打开关于页面";
        }

        protected override void RunWithReport()
        {
            About mAbout = new About()
            {
                Owner = Global.MainForm,
                WindowStartupLocation = WindowStartupLocation.CenterOwner
            };
            mAbout.ShowDialog();
        }
    }
}
