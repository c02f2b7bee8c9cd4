/*
 * Sends transaction 1202 carrying only the server id, so svrid 5 gives "5|", and keeps the raw
 * reply body in flowstateinfo on success. Unlike the other adapters here, both the send and the
 * reply go through SocketCommTick rather than SocketComm. Its return code, body and message are
 * read from that object.
 */
using System.Linq;
using System.Text;
using System.Net.Sockets;

using CIRPub;
using CIRData;

namespace CIRComm {
    public class Adapter1202 : AdapterBase {
        protected override void GetRemotoRecvInfo() {
            base.GetRemotoRecvInfo();
            if (SocketCommTick.RetCode == 0) {
                CommInfo.mRecvInfo1202.XYM = ERetCode.success;
                CommInfo.mRecvInfo1202.flowstateinfo = SocketCommTick.RecvBody;
            } else {
                CommInfo.mRecvInfo1202.XYM = ERetCode.failed;
                CommInfo.mRecvInfo1202.retmsg = SocketCommTick.RetMsg;
            }
        }

        protected override void SetRemotoSendInfo() {
            base.SetRemotoSendInfo();
            StringBuilder sb = new StringBuilder();
            sb.Append(CommInfo.mSendInfo1202.svrid);
            sb.Append("|");
            SocketCommTick.SetSendMsg(1202, sb.ToString());
        }

        public Adapter1202(ILocalDeal localDeal)
            : base(localDeal) { }     
    }
}
