/*
 * Connects request 3208 to the socket layer. SetRemotoSendInfo writes six job-related values from
 * mSendInfo3208 under code 3208. GetRemotoRecvInfo sets the outcome in mRecvInfo3208. Each
 * override calls its base version first.
 */
using System.Text;
using CIRPub;

namespace CIRComm
{
    public class Adapter3208 : AdapterBase
    {
        protected override void GetRemotoRecvInfo()
        {
            base.GetRemotoRecvInfo();

            //分解串
            if (SocketComm.RetCode == 0)
            {
                // On success retmsg is not written, so it keeps its earlier value; only the
                // failure branch copies RetMsg.
                CommInfo.mRecvInfo3208.XYM = ERetCode.success;
            }
            else
            {
                CommInfo.mRecvInfo3208.XYM = ERetCode.failed;
                CommInfo.mRecvInfo3208.retmsg = SocketComm.RetMsg;
            }
        }

        protected override void SetRemotoSendInfo()
        {
            base.SetRemotoSendInfo();

            // Six fields, each followed by '|', with the job ID and job name after the flow ID.
            StringBuilder sb = new StringBuilder();
            sb.Append(CommInfo.mSendInfo3208.svrid);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo3208.appid);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo3208.flowid);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo3208.jobid);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo3208.jobname);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo3208.flag);
            sb.Append("|");          
            SocketComm.SetSendMsg(3208, sb.ToString());

        }

        public Adapter3208(ILocalDeal localDeal)
            : base(localDeal)
        {
        }
    }
}
