using WELVEMEX;
using CIR.Job.Designer;
using CIRResources;
using CIRPub;
using CIR.Job.Resources;

namespace Designer
{
    public class DockRelyCommand : DesignerCommand
    {
        public override void Run()
        {
            // This only shows an info message and takes no other action.
            CIRMessageBox.ShowInfo("此功能暂未实现");
        }
    }
}
