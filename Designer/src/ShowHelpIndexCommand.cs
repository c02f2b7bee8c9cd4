/*
 * Command that only shows an information message box.
 */
using CIRPub;

namespace Designer
{
    public class ShowHelpIndexCommand : DesignerCommand
    {
        public override void Run()
        {
            CIRMessageBox.ShowInfo("此功能暂未实现");
        }
    }
}
