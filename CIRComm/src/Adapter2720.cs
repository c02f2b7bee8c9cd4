/*
 * Builds the 2720 request and reads back a module name. The request carries the flow's ids and
 * names plus modulname and uniqueid, each field ended by '|'. On success the first '|'-field of
 * the reply body becomes mRecvInfo2720.modulname and retmsg is copied. On failure only XYM and
 * retmsg are set.
 */
using System.Linq;
using System.Text;
using System.Net.Sockets;

using CIRPub;
using CIRData;

namespace CIRComm {
    public class Adapter2720 : AdapterBase {

        protected override void GetRemotoRecvInfo() {
            base.GetRemotoRecvInfo();
            if (SocketComm.RetCode == 0) {
                CommInfo.mRecvInfo2720.XYM = ERetCode.success;
                // Only field 1 is taken; any further fields of the body are not read here.
                CommInfo.mRecvInfo2720.modulname = PubBase.base_GetValue(SocketComm.RecvBody,'|',1);
                CommInfo.mRecvInfo2720.retmsg = SocketComm.RetMsg;
            } else {
                CommInfo.mRecvInfo2720.XYM = ERetCode.failed;
                CommInfo.mRecvInfo2720.retmsg = SocketComm.RetMsg;
            }
        }

        protected override void SetRemotoSendInfo() {
            base.SetRemotoSendInfo();

            // Eight fields in this fixed order, each followed by '|':
            // svrid|appid|flowid|svrname|appname|flowname|modulname|uniqueid|.
            StringBuilder sb = new StringBuilder();
            sb.Append(CommInfo.mSendInfo2720.svrid);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo2720.appid);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo2720.flowid);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo2720.svrname);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo2720.appname);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo2720.flowname);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo2720.modulname);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo2720.uniqueid);
            sb.Append("|");
            SocketComm.SetSendMsg(2720, sb.ToString());
        }

        public Adapter2720(ILocalDeal localDeal)
            : base(localDeal) {
        } 
    }
}
