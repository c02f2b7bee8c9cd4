/*
 * Command that runs MAdapter8001 while the status bar shows the data update wait text.
 */
using CIRComm;
using CIRData;

namespace Manager
{
    public class UpdateCommand : AdminCommand
    {
        public UpdateCommand()
        {
            WaitText = "正在更新数据";
        }

        protected override void RunWithReport()
        {
            CIRAdapters.MAdapter8001.Run();
        }
    }
}
