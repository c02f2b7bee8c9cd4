/*
 * Sends transaction 3204 with svrid|appid|flowid|jobid|jobname|, which is the 3203 layout without
 * the flag field, and records the outcome. A zero return code sets only XYM to success. Any other
 * code sets failed and copies the server message into retmsg. The reply body is not read.
 */
using System.Linq;
using System.Text;
using System.Net.Sockets;

using CIRPub;
using CIRData;

namespace CIRComm {
    public class Adapter3204 : AdapterBase {

        protected override void GetRemotoRecvInfo() {
            base.GetRemotoRecvInfo();
            if (SocketComm.RetCode == 0) {
                CommInfo.mRecvInfo3204.XYM = ERetCode.success;
            } else {
                CommInfo.mRecvInfo3204.XYM = ERetCode.failed;
                CommInfo.mRecvInfo3204.retmsg = SocketComm.RetMsg;
            }
        }

        protected override void SetRemotoSendInfo() {
            base.SetRemotoSendInfo();

            StringBuilder sb = new StringBuilder();
            sb.Append(CommInfo.mSendInfo3204.svrid);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo3204.appid);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo3204.flowid);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo3204.jobid);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo3204.jobname);
            sb.Append("|");
            SocketComm.SetSendMsg(3204, sb.ToString());
        }

        public Adapter3204(ILocalDeal localDeal)
            : base(localDeal) {
        } 
    }
}
