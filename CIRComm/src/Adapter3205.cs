/*
 * Sends code 3205 identifying a job by flow, jobid and jobname, together with a flag string, and
 * records success or failure in CommInfo.mRecvInfo3205.
 */
using System.Linq;
using System.Text;

namespace CIRComm
{
    public class Adapter3205 : AdapterBase
    {

        public Adapter3205(ILocalDeal localDeal) : base(localDeal) { }

        protected override void GetRemotoRecvInfo()
        {
            base.GetRemotoRecvInfo();
            if (SocketComm.RetCode == 0)
            {
                // On success only XYM is set. retmsg is left as it was, so it may still hold the
                // message of an earlier failure.
                CommInfo.mRecvInfo3205.XYM = ERetCode.success;

            }
            else
            {
                CommInfo.mRecvInfo3205.XYM = ERetCode.failed;
                CommInfo.mRecvInfo3205.retmsg = SocketComm.RetMsg;
            }
        }

        protected override void SetRemotoSendInfo()
        {
            base.SetRemotoSendInfo();

            // The body is svrid|appid|flowid|jobid|jobname|flag|.
            StringBuilder strb = new StringBuilder();
            strb.Append(CommInfo.mSendInfo3205.svrid);
            strb.Append("|");
            strb.Append(CommInfo.mSendInfo3205.appid);
            strb.Append("|");
            strb.Append(CommInfo.mSendInfo3205.flowid);
            strb.Append("|");
            strb.Append(CommInfo.mSendInfo3205.jobid);
            strb.Append("|");
            strb.Append(CommInfo.mSendInfo3205.jobname);
            strb.Append("|");
            strb.Append(CommInfo.mSendInfo3205.flag);
            strb.Append("|");
            SocketComm.SetSendMsg(3205, strb.ToString());
        }

    }
}
