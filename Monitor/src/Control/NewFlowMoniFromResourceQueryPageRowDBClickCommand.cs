/*
 * Creates a new flow monitor control and hands it to the MDI manager's AddMoniWind, which opens it
 * as a monitor window.
 */
using Monitor.UI;

namespace Monitor.Control
{
    /// <summary>
    /// 资源查询页面双击时，打开流程监控页
    /// </summary>
    public class NewFlowMoniFromResourceQueryPageRowDBClickCommand : MonitorCommand
    {
        protected override void RunWithReport()
        {
            UserControlFlowMoni flowMoni = new UserControlFlowMoni();
            Global.MainForm.MMdiManager.AddMoniWind(flowMoni);
        }
    }
}
