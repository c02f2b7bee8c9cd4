/*
 * Opens the admin help file in the help folder under the current working directory, starting a
 * process only when none is held in Global.MHelpProcess or the last one has exited.
 */
using CIRPub;

namespace Manager
{
    public class AdminHelpCommand : AdminCommand
    {
        public AdminHelpCommand()
        {
            WaitText = "正在打开文档";
        }

        protected override void RunWithReport()
        {
            if (Global.MHelpProcess == null || Global.MHelpProcess.HasExited)
            {
                string chmpath = System.IO.Directory.GetCurrentDirectory() + "/help/(chm)ZENRENIX-CIR 2.1 管理平台 -Admin.chm";
                Global.MHelpProcess = System.Diagnostics.Process.Start(chmpath);
            }
        }
    }
}
