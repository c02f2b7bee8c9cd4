/*
 * Connects request 2712 to the socket layer. SetRemotoSendInfo writes mSendInfo2712 as one
 * '|'-joined message under code 2712. GetRemotoRecvInfo records only the outcome and the message
 * in mRecvInfo2712. Each override runs its base version before its own work.
 */
using System.Text;
using CIRPub;

namespace CIRComm
{
    public class Adapter2712 : AdapterBase
    {
        protected override void GetRemotoRecvInfo()
        {
            base.GetRemotoRecvInfo();

            //分解串
            if (SocketComm.RetCode == 0)
            {
                // A RetCode of zero means success; the body is not read for this code, and retmsg
                // is copied in both branches.
                CommInfo.mRecvInfo2712.XYM = ERetCode.success;
                CommInfo.mRecvInfo2712.retmsg = SocketComm.RetMsg;
            }
            else
            {
                CommInfo.mRecvInfo2712.XYM = ERetCode.failed;
                CommInfo.mRecvInfo2712.retmsg = SocketComm.RetMsg;
            }
        }

        protected override void SetRemotoSendInfo()
        {
            base.SetRemotoSendInfo();

            // Eight fields, each followed by '|', so the message ends with a separator and the old
            // and new flow names sit next to each other.
            StringBuilder sb = new StringBuilder();
            sb.Append(CommInfo.mSendInfo2712.svrid);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo2712.appid);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo2712.flowid);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo2712.svrname);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo2712.appname);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo2712.newflowname);
            sb.Append("|");

            sb.Append(CommInfo.mSendInfo2712.oldflowname);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo2712.uniqueid);
            sb.Append("|");
            SocketComm.SetSendMsg(2712, sb.ToString());

        }

        public Adapter2712(ILocalDeal localDeal)
            : base(localDeal)
        {
        }
    }
}
