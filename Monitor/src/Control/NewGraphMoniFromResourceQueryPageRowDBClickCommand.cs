/*
 * Opens a fresh graph monitor window through the main form's MDI manager without reading any row
 * data.
 */
using Monitor.UI;

namespace Monitor.Control
{
    public class NewGraphMoniFromResourceQueryPageRowDBClickCommand : MonitorCommand
    {
        protected override void RunWithReport()
        {
            UserControlGraphMoni mRelationMoni = new UserControlGraphMoni();
            Global.MainForm.MMdiManager.AddMoniWind(mRelationMoni);
        }
    }
}
