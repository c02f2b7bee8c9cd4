/*
 * Sends code 2711 identifying a flow by ids, names and uniqueid. The reply carries only a status
 * and message, which are copied into CommInfo.mRecvInfo2711.
 */
using System.Linq;
using System.Text;

namespace CIRComm
{
    public class Adapter2711 : AdapterBase
    {
        public Adapter2711(ILocalDeal localDeal) : base(localDeal) { }

        protected override void GetRemotoRecvInfo()
        {
            base.GetRemotoRecvInfo();
            // Any nonzero return code, not only 1, is recorded as failed.
            if (SocketComm.RetCode == 0)
            {
                CommInfo.mRecvInfo2711.XYM = ERetCode.success;
                CommInfo.mRecvInfo2711.retmsg = SocketComm.RetMsg;
            }
            else
            {
                CommInfo.mRecvInfo2711.XYM = ERetCode.failed;
                CommInfo.mRecvInfo2711.retmsg = SocketComm.RetMsg;
            }
        }

        protected override void SetRemotoSendInfo()
        {
            base.SetRemotoSendInfo();

            // The body is svrid|appid|flowid|svrname|appname|flowname|uniqueid|, the same field
            // set as 2721 without the module name.
            StringBuilder strb = new StringBuilder();
            strb.Append(CommInfo.mSendInfo2711.svrid);
            strb.Append("|");
            strb.Append(CommInfo.mSendInfo2711.appid);
            strb.Append("|");
            strb.Append(CommInfo.mSendInfo2711.flowid);
            strb.Append("|");
            strb.Append(CommInfo.mSendInfo2711.svrname);
            strb.Append("|");
            strb.Append(CommInfo.mSendInfo2711.appname);
            strb.Append("|");
            strb.Append(CommInfo.mSendInfo2711.flowname);
            strb.Append("|");
            strb.Append(CommInfo.mSendInfo2711.uniqueid);
            strb.Append("|");
            SocketComm.SetSendMsg(2711, strb.ToString());
        }

    }
}
