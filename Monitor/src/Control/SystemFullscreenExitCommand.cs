/*
 * A command that leaves fullscreen mode on the main window, and is enabled only while the window
 * is fullscreen.
 */
using System.Windows;
using WELVEMEX;

namespace Monitor.Control
{
    /// <summary>
    /// 退出全屏命令
    /// </summary>
    public class SystemFullscreenExitCommand : MonitorCommand
    {
        /// <summary>
        /// 执行命令，退出全屏
        /// </summary>
        public override void Run()
        {
            Global.MainForm.Fullscreen = false;
        }

        /// <summary>
        /// 重写命令执行策略，仅在全屏模式下能够执行退出全屏功能
        /// </summary>
        public override bool CanExecute
        {
            get
            {
                // Outside fullscreen this returns false, so the exit command cannot run when there
                // is nothing to exit.
                return Global.MainForm.Fullscreen;
            }
        }
    }
}
