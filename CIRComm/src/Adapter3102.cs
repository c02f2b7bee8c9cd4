/*
 * Sends transaction 3102 for one flow and turns the numeric answer into a flow state. The request
 * is svrid|appid|flowid| with one extra empty field. On a zero return code the first '|'-field of
 * the body is parsed as an integer into result and mapped to flowstate. On a nonzero code XYM
 * becomes failed and the message is kept.
 */
using System.Linq;
using System.Text;
using System.Net.Sockets;

using CIRPub;
using CIRData;

namespace CIRComm {
    public class Adapter3102 : AdapterBase {

        protected override void GetRemotoRecvInfo() {
            base.GetRemotoRecvInfo();
            if (SocketComm.RetCode == 0) {
                CommInfo.mRecvInfo3102.XYM = ERetCode.success;
                // If TryParse fails, XYM stays success while result, retmsg and flowstate keep
                // their earlier values. TryParse overwrites the -2 initializer either way.
                int iflag = -2;
                if (int.TryParse(PubBase.base_GetValue(SocketComm.RecvBody, '|', 1), out iflag)) {
                    CommInfo.mRecvInfo3102.result = iflag;
                    CommInfo.mRecvInfo3102.retmsg = SocketComm.RetMsg;
                    // -1 and any positive value both map to fstRunning, and 0 maps to fstQuit. Other
                    // negative values leave flowstate unchanged.
                    if (iflag == -1) {
                        CommInfo.mRecvInfo3102.flowstate = EFlowState.fstRunning;
                    } else if (iflag == 0) {
                        CommInfo.mRecvInfo3102.flowstate = EFlowState.fstQuit;
                    } else if (iflag > 0) {
                        CommInfo.mRecvInfo3102.flowstate = EFlowState.fstRunning;
                    }
                }
            } else {
                CommInfo.mRecvInfo3102.XYM = ERetCode.failed;
                CommInfo.mRecvInfo3102.retmsg = SocketComm.RetMsg;
            }
        }

        protected override void SetRemotoSendInfo() {
            base.SetRemotoSendInfo();

            StringBuilder sb = new StringBuilder();
            sb.Append(CommInfo.mSendInfo3102.svrid);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo3102.appid);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo3102.flowid);
            sb.Append("|");
            // This second '|' leaves an empty fourth field, as in "1|2|3||".
            sb.Append("|");
            SocketComm.SetSendMsg(3102, sb.ToString());
        }

        public Adapter3102(ILocalDeal localDeal)
            : base(localDeal) {
        } 
    }
}
