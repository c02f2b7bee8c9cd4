/*
 * Sends one record (transaction 3209) through SocketComm and stores the server's verdict in
 * CommInfo.mRecvInfo3209. SetRemotoSendInfo joins the six mSendInfo3209 fields, svrid through
 * flag, into the body. GetRemotoRecvInfo then maps SocketComm.RetCode onto XYM.
 */
using System.Linq;
using System.Text;
using CIRPub;

namespace CIRComm
{
    /// <summary>
    /// 用户操作记录保存交易
    /// </summary>
    public class Adapter3209 : AdapterBase
    {
        /// <summary>
        /// 远程获得接收信息
        /// </summary>
        protected override void GetRemotoRecvInfo()
        {
            base.GetRemotoRecvInfo();
            // Only a zero return code counts as success; on success retmsg is not written, so it
            // keeps whatever it held before.
            if (SocketComm.RetCode == 0)
            {
                CommInfo.mRecvInfo3209.XYM = ERetCode.success;
            }
            else
            {
                CommInfo.mRecvInfo3209.XYM = ERetCode.failed;
                CommInfo.mRecvInfo3209.retmsg = SocketComm.RetMsg;
            }
        }
        /// <summary>
        /// 远程设置发送信息
        /// </summary>
        protected override void SetRemotoSendInfo()
        {
            base.SetRemotoSendInfo();
            StringBuilder sb = new StringBuilder();
            sb.Append(CommInfo.mSendInfo3209.svrid);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo3209.appid);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo3209.flowid);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo3209.jobid);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo3209.jobname);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo3209.flag);
            sb.Append("|");
            // Every field is followed by '|', the last included; e.g. svrid 1, appid 2, flowid 3,
            // jobid 4, jobname "J", flag 0 gives "1|2|3|4|J|0|".
            SocketComm.SetSendMsg(3209, sb.ToString());
        }

        public Adapter3209(ILocalDeal localDeal):base(localDeal)
        { }
        
    }
}
