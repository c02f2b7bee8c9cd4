/*
 * Sends code 3206 with the same job fields as 3205 and records only the outcome in
 * CommInfo.mRecvInfo3206.
 */
using System.Linq;
using System.Text;

namespace CIRComm
{
    public class Adapter3206 : AdapterBase
    {
        public Adapter3206(ILocalDeal localDeal) : base(localDeal) { }
        protected override void GetRemotoRecvInfo()
        {
            base.GetRemotoRecvInfo();
            if (SocketComm.RetCode == 0)
            {
                // Success sets XYM alone. retmsg is written only on failure, so an earlier failure
                // message can remain after a later success.
                CommInfo.mRecvInfo3206.XYM = ERetCode.success;

            }
            else
            {
                CommInfo.mRecvInfo3206.XYM = ERetCode.failed;
                CommInfo.mRecvInfo3206.retmsg = SocketComm.RetMsg;
            }
        }

        protected override void SetRemotoSendInfo()
        {
            base.SetRemotoSendInfo();
            
            // The body is svrid|appid|flowid|jobid|jobname|flag|.
            StringBuilder strb = new StringBuilder();
            strb.Append(CommInfo.mSendInfo3206.svrid);
            strb.Append("|");
            strb.Append(CommInfo.mSendInfo3206.appid);
            strb.Append("|");
            strb.Append(CommInfo.mSendInfo3206.flowid);
            strb.Append("|");
            strb.Append(CommInfo.mSendInfo3206.jobid);
            strb.Append("|");
            strb.Append(CommInfo.mSendInfo3206.jobname);
            strb.Append("|");
            strb.Append(CommInfo.mSendInfo3206.flag);
            strb.Append("|");
            SocketComm.SetSendMsg(3206, strb.ToString());
        }

    }
}
