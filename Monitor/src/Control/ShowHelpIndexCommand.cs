/*
 * Help-index command whose Run only shows an informational message box with a fixed text.
 */
using CIRPub;

namespace Monitor.Control
{
    public class ShowHelpIndexCommand : MonitorCommand
    {
        public override void Run()
        {
            CIRMessageBox.ShowInfo("此功能暂未实现");
        }

    }
}
