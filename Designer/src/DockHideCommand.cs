/*
 * A designer command whose Run only shows an information message box.
 */
using CIRPub;

namespace Designer
{
    public class DockHideCommand : DesignerCommand
    {
        public override void Run()
        {
            CIRMessageBox.ShowInfo("此功能暂未实现");
        }
    }
}
