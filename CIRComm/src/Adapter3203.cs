/*
 * Sends transaction 3203 about one job of a flow and records only whether it succeeded. The body
 * is svrid|appid|flowid|jobid|jobname|flag|, with every field ended by '|'. The reply body is
 * never read. retmsg is written only on failure, so after a success it still holds whatever an
 * earlier reply left.
 */
using System.Linq;
using System.Text;
using System.Net.Sockets;

using CIRPub;
using CIRData;

namespace CIRComm {
    public class Adapter3203 : AdapterBase {

        protected override void GetRemotoRecvInfo() {
            base.GetRemotoRecvInfo();
            if (SocketComm.RetCode == 0) {
                CommInfo.mRecvInfo3203.XYM = ERetCode.success;
            } else {
                CommInfo.mRecvInfo3203.XYM = ERetCode.failed;
                CommInfo.mRecvInfo3203.retmsg = SocketComm.RetMsg;
            }
        }

        protected override void SetRemotoSendInfo() {
            base.SetRemotoSendInfo();

            StringBuilder sb = new StringBuilder();
            sb.Append(CommInfo.mSendInfo3203.svrid);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo3203.appid);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo3203.flowid);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo3203.jobid);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo3203.jobname);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo3203.flag);
            sb.Append("|");
            SocketComm.SetSendMsg(3203, sb.ToString());
        }

        public Adapter3203(ILocalDeal localDeal)
            : base(localDeal) {
        } 
    }
}
