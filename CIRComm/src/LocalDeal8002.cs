using System.Net.Sockets;

using CIRPub;
using CIRData;

namespace CIRComm {
    /// <summary>
    /// Local handler for 8002. There is no node process to start or stop locally, so every
    /// request succeeds with state 0.
    /// </summary>
    public class LocalDeal8002 : ILocalDeal {

        public void run() {
            CommInfo.mRecvInfo8002.XYM = ERetCode.success;
            CommInfo.mRecvInfo8002.state = 0;
            CommInfo.mRecvInfo8002.retmsg = "";
        }
    }
}
