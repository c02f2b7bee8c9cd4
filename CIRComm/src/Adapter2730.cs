/*
 * Builds the 2730 request, which sends a flow's identity followed by a variable-length parameter
 * list. It records only the success or failure of the reply. The fixed part has seven
 * '|'-terminated fields, then the parameter count, then one '&'-terminated entry per parameter.
 * The reply body is not read, and retmsg is copied in both outcomes.
 */
using System;
using System.Linq;
using System.Text;
using System.Net.Sockets;

using CIRPub;
using CIRData;


namespace CIRComm {
    public class Adapter2730 : AdapterBase {

        protected override void GetRemotoRecvInfo() {
            base.GetRemotoRecvInfo();
            if (SocketComm.RetCode == 0) {
                CommInfo.mRecvInfo2730.XYM = ERetCode.success;
                CommInfo.mRecvInfo2730.retmsg = SocketComm.RetMsg;
            } else {
                CommInfo.mRecvInfo2730.XYM = ERetCode.failed;
                CommInfo.mRecvInfo2730.retmsg = SocketComm.RetMsg;
            }
        }

        protected override void SetRemotoSendInfo() {
            base.SetRemotoSendInfo();

            StringBuilder sb = new StringBuilder();
            sb.Append(CommInfo.mSendInfo2730.svrid);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo2730.appid);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo2730.flowid);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo2730.svrname);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo2730.appname);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo2730.flowname);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo2730.uniqueid);
            sb.Append("|");
            // The count comes before the entries; an empty list sends 0 and nothing after it.
            // paralist must be non-null, since Count is read on it.
            sb.Append(CommInfo.mSendInfo2730.paralist.Count);
            sb.Append("|");
            // Each entry is ParaName|ParaValue|Type|enc|&, with enc "1" when IsEncryption is set
            // and "0" otherwise. For example, two parameters give ...|2|a|x|T|0|&b|y|T|1|&.
            for (int i = 0; i < CommInfo.mSendInfo2730.paralist.Count; i++) {
                sb.Append(CommInfo.mSendInfo2730.paralist[i].ParaName);
                sb.Append("|");
                sb.Append(CommInfo.mSendInfo2730.paralist[i].ParaValue);
                sb.Append("|");
                sb.Append(CommInfo.mSendInfo2730.paralist[i].Type);
                sb.Append("|");
                if (CommInfo.mSendInfo2730.paralist[i].IsEncryption) {
                    sb.Append("1");
                } else {
                    sb.Append("0");
                }
                sb.Append("|");
                sb.Append("&");
            }
            SocketComm.SetSendMsg(2730, sb.ToString());
        }

        public Adapter2730(ILocalDeal localDeal)
            : base(localDeal) { }
         
    }
}
