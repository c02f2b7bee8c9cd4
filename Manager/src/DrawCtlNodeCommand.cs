/*
 * Command that redraws the node relation diagram while the status bar shows its wait text.
 */
using System.Windows;

namespace Manager
{
    public class DrawCtlNodeCommand : AdminCommand
    {
        public DrawCtlNodeCommand()
        {
            WaitText = "正在绘制关系图";
        }
        protected override void RunWithReport()
        {
            Global.MNodeRelation.Draw();
        }
    }
}
