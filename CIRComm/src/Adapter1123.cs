/*
 * Builds the 1123 request and stores its reply. The send body is
 * svrid|appid|flowid|dataflag|bizdate|, and dataflag goes out as the enum's own numeric value
 * rather than the mapped code used in 1103. On success the whole reply body is kept as filemsg
 * without parsing.
 */
using System.Linq;
using System.Text;
using System.Net.Sockets;

using CIRPub;
using CIRData;

namespace CIRComm {
    public class Adapter1123 : AdapterBase {

        protected override void GetRemotoRecvInfo() {
            base.GetRemotoRecvInfo();
            if (SocketComm.RetCode == 0) {
                CommInfo.mRecvInfo1123.XYM = ERetCode.success;
                // retmsg is only written on failure, so after a success it keeps whatever it held
                // before.
                CommInfo.mRecvInfo1123.filemsg = SocketComm.RecvBody;
            } else {
                CommInfo.mRecvInfo1123.XYM = ERetCode.failed;
                CommInfo.mRecvInfo1123.retmsg = SocketComm.RetMsg;
            }
        }

        protected override void SetRemotoSendInfo() {
            base.SetRemotoSendInfo();

            StringBuilder sb = new StringBuilder();
            sb.Append(CommInfo.mSendInfo1123.svrid);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo1123.appid);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo1123.flowid);
            sb.Append("|");
            sb.Append((int)CommInfo.mSendInfo1123.dataflag);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo1123.bizdate);
            sb.Append("|");
            SocketComm.SetSendMsg(1123, sb.ToString());
        }

        public Adapter1123(ILocalDeal localDeal)
            : base(localDeal) {
        } 
    }
}
