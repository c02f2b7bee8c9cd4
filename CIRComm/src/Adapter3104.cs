/*
 * Sends transaction 3104 with svrid|appid|flowid| and one empty trailing field, as in "1|2|3||".
 * On failure XYM and retmsg are set and flowstate is left as it was. On success retmsg is not
 * touched, so it keeps any earlier text.
 */
using System.Linq;
using System.Text;
using System.Net.Sockets;

using CIRPub;
using CIRData;

namespace CIRComm {
    /// <summary>
    /// Adapter for transaction 3104. A successful reply marks the flow as fstBeginning without reading
    /// the body.
    /// </summary>
    public class Adapter3104 : AdapterBase {

        protected override void GetRemotoRecvInfo() {
            base.GetRemotoRecvInfo();
            if (SocketComm.RetCode == 0) {
                CommInfo.mRecvInfo3104.XYM = ERetCode.success;
                CommInfo.mRecvInfo3104.flowstate = EFlowState.fstBeginning;
            } else {
                CommInfo.mRecvInfo3104.XYM = ERetCode.failed;
                CommInfo.mRecvInfo3104.retmsg = SocketComm.RetMsg;
            }
        }

        protected override void SetRemotoSendInfo() {
            base.SetRemotoSendInfo();

            StringBuilder sb = new StringBuilder();
            sb.Append(CommInfo.mSendInfo3104.svrid);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo3104.appid);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo3104.flowid);
            sb.Append("|");
            // This second '|' makes the empty fourth field; 3102 and 3103 end their bodies the
            // same way.
            sb.Append("|");
            SocketComm.SetSendMsg(3104, sb.ToString());
        }

        public Adapter3104(ILocalDeal localDeal)
            : base(localDeal) {
        } 
    }
}
