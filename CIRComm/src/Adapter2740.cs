/*
 * Builds the 2740 request, svrid|appid|flowid|uniqueid|, and captures the reply. On success both
 * the return message and the whole unparsed body are kept, the body as flowinfo. On failure only
 * XYM and retmsg are written, so flowinfo keeps its earlier value.
 */
using System.Linq;
using System.Text;
using System.Net.Sockets;

using CIRPub;
using CIRData;

namespace CIRComm {
    public class Adapter2740 : AdapterBase {

        protected override void GetRemotoRecvInfo() {
            base.GetRemotoRecvInfo();
            if (SocketComm.RetCode == 0) {
                CommInfo.mRecvInfo2740.XYM = ERetCode.success;
                CommInfo.mRecvInfo2740.retmsg = SocketComm.RetMsg;
                CommInfo.mRecvInfo2740.flowinfo = SocketComm.RecvBody;
            } else {
                CommInfo.mRecvInfo2740.XYM = ERetCode.failed;
                CommInfo.mRecvInfo2740.retmsg = SocketComm.RetMsg;
            }
        }

        protected override void SetRemotoSendInfo() {
            base.SetRemotoSendInfo();
            // For example, 1, 2, 3 and uniqueid u give "1|2|3|u|".
            StringBuilder sb = new StringBuilder();
            sb.Append(CommInfo.mSendInfo2740.svrid);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo2740.appid);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo2740.flowid);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo2740.uniqueid);
            sb.Append("|");
            SocketComm.SetSendMsg(2740, sb.ToString());
        }

        public Adapter2740(ILocalDeal localDeal)
            : base(localDeal) { }
         
    }
}
