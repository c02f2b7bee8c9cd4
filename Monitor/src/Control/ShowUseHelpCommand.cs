/*
 * Opens the help file from a help folder under the current working directory. A new process starts
 * only when none is recorded or the recorded one has exited.
 */
using System.Windows;
using System.Windows.Forms;

namespace Monitor.Control
{
    public class ShowUseHelpCommand : MonitorCommand
    {
        public override void Run()
        {
            if (Global.MHelpProcess == null || Global.MHelpProcess.HasExited == true)
            {
                string s = System.IO.Directory.GetCurrentDirectory() + "/help/(chm)ZENRENIX-CIR 2.1 流程监控维护管理 - Monitor.chm";

                // Process.Start may return null when the shell hands the file to a process that is
                // already running; the next run then starts it again.
                Global.MHelpProcess = System.Diagnostics.Process.Start(s);
            }

        }
    }
}
