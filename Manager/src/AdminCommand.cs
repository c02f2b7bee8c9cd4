/*
 * Runs a subclass's RunWithReport between two status bar updates: the bar first shows the text set
 * through WaitText, then resets after the work returns, with short pauses on either side.
 */
using System.Threading;
using WELVEMEX;

namespace Manager
{
    public class AdminCommand:AbstractCommand
    {
        private string mWaitText = "正在执行...";
        protected string WaitText
        {
            set { mWaitText = value; }
        }
        protected virtual void RunWithReport()
        {
        }
        protected override void DoReportWork()
        {
            Global.MStatusBar.SetWaitText(mWaitText);
            Thread.Sleep(100);
            RunWithReport();
            Thread.Sleep(100);
            Global.MStatusBar.Reset();
        }
    }
    
}
