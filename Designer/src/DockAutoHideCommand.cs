/*
 * Run shows an informational message box and changes nothing else.
 */
using CIRPub;
using WELVEMEX;

namespace Designer
{
    public class DockAutoHideCommand : DesignerCommand
    {
        public override void Run()
        {
            CIRMessageBox.ShowInfo("此功能暂未实现");
        }
    }
}
