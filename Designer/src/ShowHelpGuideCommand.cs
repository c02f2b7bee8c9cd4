/*
 * Opens the help guide file in the help folder under the current directory, only when no earlier
 * guide process is recorded or that process has exited.
 */
using System.Diagnostics;
using System.IO;
using CIRPub;

namespace Designer
{
    /// <summary>
    /// 直接调用快速操作使用指南（CHM格式）
    /// </summary>
    public class ShowHelpGuideCommand : DesignerCommand
    {
        public override void Run()
        {
            if (Global.MHelpGuide == null || Global.MHelpGuide.HasExited)
            {
                string absolatePath = Directory.GetCurrentDirectory() + "/help/(chm)ZENRENIX-CIR 2.1 产品快速操作使用指南.chm";

                Global.MHelpGuide = Process.Start(absolatePath);
            }
        }
    }
}
