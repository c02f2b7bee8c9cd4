/*
 * Handles 8001 locally. It saves the supplied control-configuration XML and, only if saving
 * succeeds, rebuilds the simulation data before reporting success.
 */
using System.Net.Sockets;

using CIRPub;
using CIRData;

namespace CIRComm {
    public class LocalDeal8001 : ILocalDeal {

        public void run() {
            string emname = CommInfo.mSendInfo8001.emname;
            string ctlconfxml = CommInfo.mSendInfo8001.ctlconfxml;
            // On a failed save it returns early, so InitSimulateData never runs against a
            // configuration that was not stored.
            if (!LocalIOControl.SaveCtlConf(ctlconfxml)) {
                CommInfo.mRecvInfo8001.XYM = ERetCode.failed;
                CommInfo.mRecvInfo8001.retmsg = "后台配置信息保存失败";
                return;
            }
            LocalDealGlobal.SimulateCtl.InitSimulateData();
            CommInfo.mRecvInfo8001.XYM = ERetCode.success;
            CommInfo.mRecvInfo8001.retmsg = "保存成功";
        }
    }
}
