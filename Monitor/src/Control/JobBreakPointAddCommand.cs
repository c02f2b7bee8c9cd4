/*
 * When run, this MDI job command only shows an information message box.
 */
using CIRPub;

namespace Monitor.Control
{
    public class JobBreakPointAddCommand : MdiJobCommandBase
    {
        public override void Run()
        {
            CIRMessageBox.ShowInfo("此功能暂未实现");
        }
    }
}
