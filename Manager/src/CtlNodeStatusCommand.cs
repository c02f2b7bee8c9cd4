/*
 * Admin command whose RunWithReport step only calls MAdapter8002.Run.
 */
using CIRComm;

namespace Manager
{
    public class CtlNodeStatusCommand : AdminCommand
    {
        protected override void RunWithReport()
        {
            CIRComm.CIRAdapters.MAdapter8002.Run();
        }
    }
}
