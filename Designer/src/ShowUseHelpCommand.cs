//************************************
// 文件名：Designer/Commands/Ctl/MainWindowCommands/ShowUseHelpCommand.cs
// 文件功能描述：
// 
// 显示使用帮助
//
//************************************

using System.Windows;
using System.Diagnostics;
using System.IO;

namespace Designer
{
    /// <summary>
    /// 显示使用帮助
    /// </summary>
    public class ShowUseHelpCommand : DesignerCommand
    {
        /// <summary>
        /// 运行
        /// </summary>
        public override void Run()
        {
            // A new help process starts only when none was started or the previous one has exited.
            // This prevents opening several help windows.
            if (Global.MHelpProcess == null || Global.MHelpProcess.HasExited)
            {
                // The path is built from the current working directory, not the executable's
                // folder. A changed working directory makes the file lookup fail.
                string filePath = Directory.GetCurrentDirectory() + "/help/(chm)TASKCTL-CIR 2.1 流程集成开发设计环境 - Designer.chm";
                // Process.Start with a file path opens the file with its associated program.
                Global.MHelpProcess = Process.Start(filePath);
            }
        }

    }
}
