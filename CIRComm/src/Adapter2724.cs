/*
 * Connects request 2724 to the socket layer. SetRemotoSendInfo writes mSendInfo2724 as one
 * '|'-joined message under code 2724. GetRemotoRecvInfo stores only the outcome and the message in
 * mRecvInfo2724. Each override calls its base version first.
 */
using System.Text;
using CIRPub;

namespace CIRComm
{
    public class Adapter2724 : AdapterBase
    {
        protected override void GetRemotoRecvInfo()
        {
            base.GetRemotoRecvInfo();

            //分解串
            if (SocketComm.RetCode == 0)
            {
                // A RetCode of zero marks success; the body is not read, and retmsg is copied
                // either way.
                CommInfo.mRecvInfo2724.XYM = ERetCode.success;
                CommInfo.mRecvInfo2724.retmsg = SocketComm.RetMsg;
            }
            else
            {
                CommInfo.mRecvInfo2724.XYM = ERetCode.failed;
                CommInfo.mRecvInfo2724.retmsg = SocketComm.RetMsg;
            }
        }

        protected override void SetRemotoSendInfo()
        {
            base.SetRemotoSendInfo();

            // Nine fields. xmlinfo comes last and, unlike the other fields, gets no trailing '|',
            // so it runs to the end of the message.
            StringBuilder sb = new StringBuilder();
            sb.Append(CommInfo.mSendInfo2724.svrid);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo2724.appid);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo2724.flowid);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo2724.svrname);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo2724.appname);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo2724.flowname);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo2724.modulname);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo2724.uniqueid);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo2724.xmlinfo);
            SocketComm.SetSendMsg(2724, sb.ToString());

        }

        public Adapter2724(ILocalDeal localDeal)
            : base(localDeal)
        {
        }
    }
}
