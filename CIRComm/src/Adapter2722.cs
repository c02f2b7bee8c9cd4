/*
 * Sends code 2722 carrying a new and an old module name for one flow, and records the reply's
 * status and message in CommInfo.mRecvInfo2722.
 */
using System.Linq;
using System.Text;

namespace CIRComm
{
    public class Adapter2722 : AdapterBase
    {

        public Adapter2722(ILocalDeal localDeal) : base(localDeal) { }

        protected override void GetRemotoRecvInfo()
        {
            base.GetRemotoRecvInfo();
            // Any nonzero return code is recorded as failed, with the server message.
            if (SocketComm.RetCode == 0)
            {
                CommInfo.mRecvInfo2722.XYM = ERetCode.success;
                CommInfo.mRecvInfo2722.retmsg = SocketComm.RetMsg;
            }
            else
            {
                CommInfo.mRecvInfo2722.XYM = ERetCode.failed;
                CommInfo.mRecvInfo2722.retmsg = SocketComm.RetMsg;
            }
        }

        protected override void SetRemotoSendInfo()
        {
            base.SetRemotoSendInfo();

            // The body is
            // svrid|appid|flowid|svrname|appname|flowname|newmodulname|oldmodulname|uniqueid|. The
            // new name comes before the old one, so swapping those two appends would swap them on
            // the wire.
            StringBuilder strb = new StringBuilder();
            strb.Append(CommInfo.mSendInfo2722.svrid);
            strb.Append("|");
            strb.Append(CommInfo.mSendInfo2722.appid);
            strb.Append("|");
            strb.Append(CommInfo.mSendInfo2722.flowid);
            strb.Append("|");
            strb.Append(CommInfo.mSendInfo2722.svrname);
            strb.Append("|");
            strb.Append(CommInfo.mSendInfo2722.appname);
            strb.Append("|");
            strb.Append(CommInfo.mSendInfo2722.flowname);
            strb.Append("|");
            strb.Append(CommInfo.mSendInfo2722.newmodulname);
            strb.Append("|");
            strb.Append(CommInfo.mSendInfo2722.oldmodulname);
            strb.Append("|");
            strb.Append(CommInfo.mSendInfo2722.uniqueid);
            strb.Append("|");
            SocketComm.SetSendMsg(2722, strb.ToString());
        }

    }
}
