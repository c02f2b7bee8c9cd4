/*
 * Builds the 1203 request from CommInfo.mSendInfo1203 and stores the reply. The request names the
 * flow both by ids and by server, app and flow names, then appends a mapped environment code. A
 * successful reply body is kept unparsed in flowinfo. On failure only XYM and retmsg change.
 */
using System.Linq;
using System.Text;
using System.Net.Sockets;

using CIRPub;
using CIRData;

namespace CIRComm {
    public class Adapter1203 : AdapterBase {

        protected override void GetRemotoRecvInfo() {
            base.GetRemotoRecvInfo();
            if (SocketComm.RetCode == 0) {
                CommInfo.mRecvInfo1203.XYM = ERetCode.success;
                CommInfo.mRecvInfo1203.flowinfo = SocketComm.RecvBody;
            } else {
                CommInfo.mRecvInfo1203.XYM = ERetCode.failed;
                CommInfo.mRecvInfo1203.retmsg = SocketComm.RetMsg;
            }
        }

        protected override void SetRemotoSendInfo() {
            base.SetRemotoSendInfo();

            // Uses the same mapping as Adapter1103 but reads DataEnvFlag: flowcfg 1, work 2,
            // hostory 3, enterp 4, anything else 0.
            int flag = 0;
            if (CommInfo.mSendInfo1203.DataEnvFlag == EDataEnvFlag.flowcfg) {
                flag = 1;
            } else if (CommInfo.mSendInfo1203.DataEnvFlag == EDataEnvFlag.work) {
                flag = 2;
            } else if (CommInfo.mSendInfo1203.DataEnvFlag == EDataEnvFlag.hostory) {
                flag = 3;
            } else if (CommInfo.mSendInfo1203.DataEnvFlag == EDataEnvFlag.enterp) {
                flag = 4;
            }

            // Seven fields, each followed by '|':
            // svrid|appid|flowid|svrname|appname|flowname|flag|. For example, ids 1, 2, 3, names
            // s, a, f and work give "1|2|3|s|a|f|2|".
            StringBuilder sb = new StringBuilder();
            sb.Append(CommInfo.mSendInfo1203.svrid);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo1203.appid);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo1203.flowid);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo1203.svrname);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo1203.appname);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo1203.flowname);
            sb.Append("|");
            sb.Append(flag);
            sb.Append("|");
            SocketComm.SetSendMsg(1203, sb.ToString());
        }

        public Adapter1203(ILocalDeal localDeal)
            : base(localDeal) {
        } 
    }
}
