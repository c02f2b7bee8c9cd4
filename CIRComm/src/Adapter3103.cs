/*
 * Sends transaction 3103 to pause a flow or lift its pause, then sets the resulting state locally.
 * The request is svrid|appid|flowid|opflag| plus an empty trailing field. A successful reply's
 * body and message are not read; the outcome is derived from what was asked for.
 */
using System.Linq;
using System.Text;
using System.Net.Sockets;

using CIRPub;
using CIRData;

namespace CIRComm {
    public class Adapter3103 : AdapterBase {

        protected override void GetRemotoRecvInfo() {
            base.GetRemotoRecvInfo();
            if (SocketComm.RetCode == 0) {
                // The outcome text comes from the request's opflag, not from the reply.
                // mSendInfo3103 must therefore keep its value until the reply is handled.
                CommInfo.mRecvInfo3103.XYM = ERetCode.success;
                // opflag 1 means suspend and 0 means cancel the suspension. Any other value still
                // succeeds but leaves retmsg and flowstate unchanged.
                if (CommInfo.mSendInfo3103.opflag == 1) {
                    CommInfo.mRecvInfo3103.retmsg = "暂停成功";
                    CommInfo.mRecvInfo3103.flowstate = EFlowState.fstPause;
                } else if (CommInfo.mSendInfo3103.opflag == 0) {
                    CommInfo.mRecvInfo3103.retmsg = "取消暂停成功";
                    CommInfo.mRecvInfo3103.flowstate = EFlowState.fstRunning;
                }
            } else {
                CommInfo.mRecvInfo3103.XYM = ERetCode.failed;
                CommInfo.mRecvInfo3103.retmsg = SocketComm.RetMsg;
            }
        }

        protected override void SetRemotoSendInfo() {
            base.SetRemotoSendInfo();

            StringBuilder sb = new StringBuilder();
            sb.Append(CommInfo.mSendInfo3103.svrid);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo3103.appid);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo3103.flowid);
            sb.Append("|");
            // opflag is written as given; pausing flow 3 of app 2 on server 1 gives "1|2|3|1||".
            sb.Append(CommInfo.mSendInfo3103.opflag);
            sb.Append("|");
            sb.Append("|");
            SocketComm.SetSendMsg(3103, sb.ToString());
        }

        public Adapter3103(ILocalDeal localDeal)
            : base(localDeal) {
        } 
    }
}
