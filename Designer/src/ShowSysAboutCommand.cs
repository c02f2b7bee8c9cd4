/*
 * Shows the About window as a modal dialog, owned by and centred on the main form, and blocks
 * until it closes.
 */
using WELVEMEX;
using System.Windows;

namespace Designer
{
    /// <summary>
    /// 显示系统关于信息
    /// </summary>
    public class ShowSysAboutCommand : AbstractCommand
    {
        public override void Run()
        {
            About frmAbout = new About();
            frmAbout.Owner = Global.MainForm;
            frmAbout.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            frmAbout.ShowDialog();
        }
    }
}
