/*
 * Running it only shows a fixed information message box.
 */
namespace Monitor.Control
{
    class FlowRestoreCommand : MdiFlowCommandBase
    {
        protected override void RunWithReport()
        {
            CIRPub.CIRMessageBox.ShowInfo("此功能暂未实现");
        }
    }
}
