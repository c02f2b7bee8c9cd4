/*
 * Builds the 1201 request and stores its reply. The body is svrid|appid|flowid|envflag|, with
 * envflag sent as the enum's numeric value; for example, 1, 2, 3 and an envflag of value 2 give
 * "1|2|3|2|". A successful reply body is kept whole in flowsinfo, and retmsg is only set on
 * failure.
 */
using System.Linq;
using System.Text;
using System.Net.Sockets;

using CIRPub;
using CIRData;

namespace CIRComm {
    public class Adapter1201 : AdapterBase {
        protected override void GetRemotoRecvInfo() {
            base.GetRemotoRecvInfo();
            if (SocketComm.RetCode == 0) {
                CommInfo.mRecvInfo1201.XYM = ERetCode.success;
                CommInfo.mRecvInfo1201.flowsinfo = SocketComm.RecvBody;
            } else {
                CommInfo.mRecvInfo1201.XYM = ERetCode.failed;
                CommInfo.mRecvInfo1201.retmsg = SocketComm.RetMsg;
            }
        }

        protected override void SetRemotoSendInfo() {
            base.SetRemotoSendInfo();
            StringBuilder sb = new StringBuilder();
            sb.Append(CommInfo.mSendInfo1201.svrid);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo1201.appid);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo1201.flowid);
            sb.Append("|");
            sb.Append((int)CommInfo.mSendInfo1201.envflag);
            sb.Append("|");
            SocketComm.SetSendMsg(1201, sb.ToString());
        }

        public Adapter1201(ILocalDeal localDeal)
            : base(localDeal) {
        } 
    }
}
