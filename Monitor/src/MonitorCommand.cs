/*
 * Base class for this project's commands, which shows progress in the main window's status bar.
 * DoReportWork first puts the begin text into the status bar, then calls RunWithReport, which
 * subclasses override. It then resets the status bar and shows the end text, if one was set.
 */
using System.Windows;
using WELVEMEX;
using CIRComm;
using CIRPub;
using WPF.MDI;

namespace Monitor
{
    /// <summary>
    /// 此项目的命令基类
    /// </summary>
    public class MonitorCommand : AbstractCommand
    {
        /// <summary>
        /// 执行器开始前状态栏要显示的信息
        /// </summary>
        protected string BeginText { set { mBeginText = value; } }

        /// <summary>
        /// 执行器结束后状态栏要显示的信息
        /// </summary>
        public string EndText { set { mEndText = value; } }

        private string mBeginText = "正在加载...";
        /// <summary>
        /// Empty by default, so after a command that never sets EndText the status bar header is
        /// left as Reset made it.
        /// </summary>
        private string mEndText = string.Empty;

        /// <summary>
        /// 带状态栏的执行器，重写此方法，不要重写DoReportWork方法
        /// </summary>
        protected virtual void RunWithReport()
        {

        }

        /// <summary>
        /// 重写此方法，即实现了带状态栏的命令的执行策略
        /// </summary>
        protected override void DoReportWork()
        {
            Global.MainForm.MStatusBar.SetWaitText(mBeginText);

            RunWithReport();

            // Reset runs before the end text is applied, so a non-empty end text stays in the
            // header after the wait text is cleared.
            Global.MainForm.MStatusBar.Reset();
            if (!string.IsNullOrEmpty(mEndText))
            {
                Global.MainForm.MStatusBar.HeaderText = mEndText;
            }
        }
    }
}
