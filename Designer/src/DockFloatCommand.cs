/*
 * Run only shows an information box saying this feature is not yet implemented.
 */
using System.Windows;

namespace Designer
{
    public class DockFloatCommand : DesignerCommand
    {
        public override void Run()
        {
            CIRPub.CIRMessageBox.ShowInfo("此功能暂未实现");
            return;
        }



    }
}
