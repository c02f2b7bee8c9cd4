/*
 * Opens the help guide CHM file, starting a new process only if none was started yet or the
 * previous one has exited.
 */
using System.Diagnostics;
using System.IO;
namespace Monitor.Control
{
    /// <summary>
    /// 显示帮助指南
    /// </summary>
    public class ShowHelpGuideCommand : MonitorCommand
    {
        public override void Run()
        {
            if (Global.MHelpGuide == null || Global.MHelpGuide.HasExited)
            {
                // The path is built from the process's current working directory.
                string path = Directory.GetCurrentDirectory() + "/help/(chm)ZENRENIX-CIR 2.1 产品快速操作使用指南.chm";

                Global.MHelpGuide = Process.Start(path);
            }
        }
    }
}
