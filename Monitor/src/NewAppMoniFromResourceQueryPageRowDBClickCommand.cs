/*
 * Opens a new application monitoring page as an MDI child through AddMoniWind, setting none of its
 * properties.
 */
using WELVEMEX;
using CIRData;

namespace Monitor
{
    public class NewAppMoniFromResourceQueryPageRowDBClickCommand : MonitorCommand
	{ 
        protected override void RunWithReport()
        {
			Monitor.UI.UserControlAppMoni page = new Monitor.UI.UserControlAppMoni();

            Global.MainForm.MMdiManager.AddMoniWind(page);
        }
	}    
}
