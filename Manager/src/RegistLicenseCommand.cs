/*
 * Command that opens the license window modally while the status bar shows its wait text, so the
 * bar resets only after the window closes.
 */
using System.Windows;

namespace Manager
{
    public class RegistLicenseCommand : AdminCommand
    {
        public RegistLicenseCommand()
        {
            WaitText = "正在查看注册信息";
        }

        protected override void RunWithReport()
        {
            licenseWindow win = new licenseWindow();
            win.ShowDialog();
        }
    }
}
