/*
 * Builds the 2741 request with the same four fields as 2740, svrid|appid|flowid|uniqueid|, and
 * records only the outcome of the reply. Success and failure both copy SocketComm.RetMsg and
 * differ only in XYM. The reply body is never read.
 */
using System.Linq;
using System.Text;
using System.Net.Sockets;

using CIRPub;
using CIRData;

namespace CIRComm {
    public class Adapter2741 : AdapterBase {

        protected override void GetRemotoRecvInfo() {
            base.GetRemotoRecvInfo();
            if (SocketComm.RetCode == 0) {
                CommInfo.mRecvInfo2741.XYM = ERetCode.success;
                CommInfo.mRecvInfo2741.retmsg = SocketComm.RetMsg;
            } else {
                CommInfo.mRecvInfo2741.XYM = ERetCode.failed;
                CommInfo.mRecvInfo2741.retmsg = SocketComm.RetMsg;
            }
        }

        protected override void SetRemotoSendInfo() {
            base.SetRemotoSendInfo();

            // Each value is followed by '|', so the body always ends with one.
            StringBuilder sb = new StringBuilder();
            sb.Append(CommInfo.mSendInfo2741.svrid);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo2741.appid);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo2741.flowid);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo2741.uniqueid);
            sb.Append("|");
            SocketComm.SetSendMsg(2741, sb.ToString());
        }

        public Adapter2741(ILocalDeal localDeal)
            : base(localDeal) { }
         
    }
}
