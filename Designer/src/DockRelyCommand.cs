/*
 * Shows a fixed informational message box each time the command runs.
 */
using WELVEMEX;
using CIRResources;
using CIRPub;

namespace Designer
{
    public class DockRelyCommand : DesignerCommand
    {
        public override void Run()
        {
            CIRMessageBox.ShowInfo("此功能暂未实现");
        }
    }
}
