/*
 * Connects request 2713 to the socket layer. SetRemotoSendInfo writes twelve values from
 * mSendInfo2713 as one '|'-joined message under code 2713. GetRemotoRecvInfo stores only the
 * outcome and the message in mRecvInfo2713. Each override runs its base version before its own
 * work.
 */
using System.Text;
using CIRPub;

namespace CIRComm
{
    public class Adapter2713 : AdapterBase
    {
        protected override void GetRemotoRecvInfo()
        {
            base.GetRemotoRecvInfo();

            //分解串
            if (SocketComm.RetCode == 0)
            {
                // Only RetCode and RetMsg are used; the body is ignored for this code, and retmsg
                // is copied whatever the outcome.
                CommInfo.mRecvInfo2713.XYM = ERetCode.success;
                CommInfo.mRecvInfo2713.retmsg = SocketComm.RetMsg;
            }
            else
            {
                CommInfo.mRecvInfo2713.XYM = ERetCode.failed;
                CommInfo.mRecvInfo2713.retmsg = SocketComm.RetMsg;
            }
        }

        protected override void SetRemotoSendInfo()
        {
            base.SetRemotoSendInfo();

            // Twelve fields in a fixed order, each followed by '|', the last one included.
            // Non-string values such as maxjob and issubflow are written in the text form
            // StringBuilder.Append gives them. A null string field appends nothing but keeps its
            // separator, so field positions still line up.
            StringBuilder sb = new StringBuilder();
            sb.Append(CommInfo.mSendInfo2713.svrid);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo2713.appid);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo2713.flowid);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo2713.svrname);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo2713.appname);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo2713.flowname);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo2713.flowdesc);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo2713.startmodulname);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo2713.maxjob);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo2713.workdataparaname);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo2713.issubflow);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo2713.uniqueid);
            sb.Append("|");
            SocketComm.SetSendMsg(2713, sb.ToString());

        }

        public Adapter2713(ILocalDeal localDeal)
            : base(localDeal)
        {
        }
    }
}
