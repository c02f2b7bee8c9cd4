/*
 * Sends code 2721 naming a module within a flow, and records only the reply's status and message
 * in CommInfo.mRecvInfo2721.
 */
using System.Linq;
using System.Text;

namespace CIRComm
{
    public class Adapter2721 : AdapterBase
    {
        public Adapter2721(ILocalDeal localDeal) : base(localDeal) { }

        protected override void GetRemotoRecvInfo()
        {
            base.GetRemotoRecvInfo();
            // Return code 0 is success. Every other value is failed, with the server message kept
            // in retmsg.
            if (SocketComm.RetCode == 0)
            {
                CommInfo.mRecvInfo2721.XYM = ERetCode.success;
                CommInfo.mRecvInfo2721.retmsg = SocketComm.RetMsg;
            }
            else
            {
                CommInfo.mRecvInfo2721.XYM = ERetCode.failed;
                CommInfo.mRecvInfo2721.retmsg = SocketComm.RetMsg;
            }
        }

        protected override void SetRemotoSendInfo()
        {
            base.SetRemotoSendInfo();

            // The body is svrid|appid|flowid|svrname|appname|flowname|modulname|uniqueid|, with
            // the module name between flowname and uniqueid.
            StringBuilder strb = new StringBuilder();
            strb.Append(CommInfo.mSendInfo2721.svrid);
            strb.Append("|");
            strb.Append(CommInfo.mSendInfo2721.appid);
            strb.Append("|");
            strb.Append(CommInfo.mSendInfo2721.flowid);
            strb.Append("|");
            strb.Append(CommInfo.mSendInfo2721.svrname);
            strb.Append("|");
            strb.Append(CommInfo.mSendInfo2721.appname);
            strb.Append("|");
            strb.Append(CommInfo.mSendInfo2721.flowname);
            strb.Append("|");
            strb.Append(CommInfo.mSendInfo2721.modulname);
            strb.Append("|");
            strb.Append(CommInfo.mSendInfo2721.uniqueid);
            strb.Append("|");
            SocketComm.SetSendMsg(2721, strb.ToString());
        }

    }
}
