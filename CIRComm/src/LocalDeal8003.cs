/*
 * Handles 8003 locally by serializing the current control configuration to XML into cfgfile and
 * reporting success.
 */
using System.Net.Sockets;

using CIRPub;
using CIRData;

namespace CIRComm {
    public class LocalDeal8003 : ILocalDeal {

        public void run() {
            CommInfo.mRecvInfo8003.cfgfile = LocalDealGlobal.CIRData.ParCTLConfig.ConvertToXml();
            CommInfo.mRecvInfo8003.XYM = ERetCode.success;
            return;
        }
    }
}
