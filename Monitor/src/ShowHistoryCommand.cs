using CIRData;
using Monitor.Control;

namespace Monitor
{
    /// <summary>
    /// 历史查询. Opens the history dialog modally for the flow of the current window; nothing
    /// happens without one.
    /// </summary>
    public class ShowHistoryCommand : MdiFlowCommandBase
    {
        public override void Run()
        {
            CData_Flow tFlow = GetSelectedFlowFromMdi();
            if (tFlow != null)
            {
                Monitor.UI.HistoryDialogWindow dialog = new Monitor.UI.HistoryDialogWindow(tFlow);
                dialog.ShowDialog();
            }
        }
    }
}
