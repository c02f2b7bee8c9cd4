/*
 * Connects request 2723 to the socket layer. SetRemotoSendInfo writes mSendInfo2723 as one
 * '|'-joined message under code 2723. GetRemotoRecvInfo records only the outcome and the message
 * in mRecvInfo2723. Each override calls its base version first.
 */
using System.Text;
using CIRPub;

namespace CIRComm
{
    public class Adapter2723 : AdapterBase
    {
        protected override void GetRemotoRecvInfo()
        {
            base.GetRemotoRecvInfo();

            //分解串
            if (SocketComm.RetCode == 0)
            {
                // A RetCode of zero marks success; the body is not read, and retmsg is copied in
                // both branches.
                CommInfo.mRecvInfo2723.XYM = ERetCode.success;
                CommInfo.mRecvInfo2723.retmsg = SocketComm.RetMsg;
            }
            else
            {
                CommInfo.mRecvInfo2723.XYM = ERetCode.failed;
                CommInfo.mRecvInfo2723.retmsg = SocketComm.RetMsg;
            }
        }

        protected override void SetRemotoSendInfo()
        {
            base.SetRemotoSendInfo();

            // Nine fields, each followed by '|'. moduldesc sits between the module name and
            // uniqueid, and a '|' inside any value would shift every later field.
            StringBuilder sb = new StringBuilder();
            sb.Append(CommInfo.mSendInfo2723.svrid);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo2723.appid);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo2723.flowid);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo2723.svrname);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo2723.appname);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo2723.flowname);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo2723.modulname);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo2723.moduldesc);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo2723.uniqueid);
            sb.Append("|");
            SocketComm.SetSendMsg(2723, sb.ToString());

        }

        public Adapter2723(ILocalDeal localDeal)
            : base(localDeal)
        {
        }
    }
}
