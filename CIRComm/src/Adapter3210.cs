using System.Linq;
using System.Text;

namespace CIRComm
{
    /// <summary>
    /// Adapter for message code 3210: it builds the request body from CommInfo.mSendInfo3210 and
    /// maps the reply into CommInfo.mRecvInfo3210.
    /// </summary>
    public class Adapter3210 : AdapterBase
    {
        /// <summary>
        /// 重写基类的获取远程数据
        /// </summary>
        protected override void  GetRemotoRecvInfo()
        {
            // The base handling runs before any 3210-specific field is set from SocketComm.
            base.GetRemotoRecvInfo();
            // On success retmsg takes the reply body (the analysis text), on failure RetMsg.
            CommInfo.mRecvInfo3210.retmsg = SocketComm.RecvBody;
            // Only a return code of exactly 0 counts as success; any other value, negative
            // included, is treated as failure.
            if (SocketComm.RetCode == 0)
            {
                CommInfo.mRecvInfo3210.XYM = ERetCode.success;
            }
            else
            {
                CommInfo.mRecvInfo3210.XYM = ERetCode.failed;
                // Replaces the body assigned above, so on failure retmsg carries the error text
                // instead.
                CommInfo.mRecvInfo3210.retmsg = SocketComm.RetMsg;
            }
        }

        /// <summary>
        /// 重写基类的组织向远程发送数据
        /// </summary>
        protected override void SetRemotoSendInfo()
        {
            base.SetRemotoSendInfo();

            // The body is svrid|appid|flowid|jobid|jobname|, with a trailing '|'.
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // Values are appended unescaped, so a '|' inside one shifts the following fields; for
            // example, jobname "a|b" yields svrid|appid|flowid|jobid|a|b|.
            sb.Append(CommInfo.mSendInfo3210.svrid);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo3210.appid);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo3210.flowid);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo3210.jobid);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo3210.jobname);
            sb.Append("|");

            // The body is registered under message code 3210, the same code this adapter handles.
            SocketComm.SetSendMsg(3210, sb.ToString());
        }


        public Adapter3210(ILocalDeal localDeal)
            : base(localDeal)
        {
        }
    }
}
