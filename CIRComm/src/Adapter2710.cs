/*
 * Sends code 2710 with the server, app and flow names plus uniqueid. On success it reads back a
 * new flow name and id into CommInfo.mRecvInfo2710.
 */
using System.Linq;
using System.Text;

namespace CIRComm
{
    public class Adapter2710 : AdapterBase
    {
        public Adapter2710(ILocalDeal localDeal) : base(localDeal) { }
        protected override void GetRemotoRecvInfo()
        {
            base.GetRemotoRecvInfo();
            if (SocketComm.RetCode == 0)
            {
                CommInfo.mRecvInfo2710.XYM = ERetCode.success;
                CommInfo.mRecvInfo2710.retmsg = SocketComm.RetMsg;
                // The reply's first field is the new flow name and the second is its id. int.Parse
                // throws if the id is not an integer.
                CommInfo.mRecvInfo2710.newflowname = CIRPub.PubBase.base_GetValue(SocketComm.RecvBody, '|', 1);
                CommInfo.mRecvInfo2710.newflowid = int.Parse(CIRPub.PubBase.base_GetValue(SocketComm.RecvBody, '|', 2));
            }
            else
            {
                CommInfo.mRecvInfo2710.XYM = ERetCode.failed;
                CommInfo.mRecvInfo2710.retmsg = SocketComm.RetMsg;
            }
        }

        protected override void SetRemotoSendInfo()
        {
            base.SetRemotoSendInfo();

            // Unlike the neighbouring requests, flowid is not sent. The body is
            // svrid|appid|svrname|appname|flowname|uniqueid|.
            StringBuilder strb = new StringBuilder();
            strb.Append(CommInfo.mSendInfo2710.svrid);
            strb.Append("|");
            strb.Append(CommInfo.mSendInfo2710.appid);
            strb.Append("|");
            strb.Append(CommInfo.mSendInfo2710.svrname);
            strb.Append("|");
            strb.Append(CommInfo.mSendInfo2710.appname);
            strb.Append("|");
            strb.Append(CommInfo.mSendInfo2710.flowname);
            strb.Append("|");
            strb.Append(CommInfo.mSendInfo2710.uniqueid);
            strb.Append("|");
            SocketComm.SetSendMsg(2710, strb.ToString());
        }

    }
}
