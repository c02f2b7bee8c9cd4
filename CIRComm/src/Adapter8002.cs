/*
 * Sends an account-node request as transaction 8002 with a node ID and a flag. On success it
 * parses the reply body into a numeric state and an info string in mRecvInfo8002. On a nonzero
 * RetCode only XYM and retmsg are written, so state and info keep whatever values they held.
 */
using System;

namespace CIRComm
{
    /// <summary>
    /// 账号-节点申请
    /// </summary>
    public class Adapter8002 : AdapterBase
    {
        /// <summary>
        /// 账号-节点申请
        /// </summary>
        /// <param name="localDeal"></param>
        public Adapter8002(ILocalDeal localDeal)
            : base(localDeal)
        {
        }
        /// <summary>
        /// 获取接收信息
        /// </summary>        
        protected override void GetRemotoRecvInfo()
        {
            base.GetRemotoRecvInfo();

            if (SocketComm.RetCode != 0)
            {
                CommInfo.mRecvInfo8002.XYM = ERetCode.failed;
                CommInfo.mRecvInfo8002.retmsg = SocketComm.RetMsg;
                return;
            }
            else
            {
                CommInfo.mRecvInfo8002.XYM = ERetCode.success;
                // The body is split on '|'. The first field must parse as Int32 and a second field
                // must exist. For "1|ok", state is 1 and info is "ok". Int32.Parse throws on a
                // non-numeric field, and [1] throws when the body has no '|'.
                CommInfo.mRecvInfo8002.state = Int32.Parse(SocketComm.RecvBody.Split('|')[0]);
                CommInfo.mRecvInfo8002.info = SocketComm.RecvBody.Split('|')[1];
                CommInfo.mRecvInfo8002.retmsg = SocketComm.RetMsg;
            }
            
        }
        /// <summary>
        /// 设置发送信息
        /// </summary>
        protected override void SetRemotoSendInfo()
        {
            // The body is the node ID, '|', the flag, then a trailing '|'. Node "N1" with flag "0"
            // gives "N1|0|".
            SocketComm.SetSendMsg(8002, CommInfo.mSendInfo8002.ctlnodeid + "|" + CommInfo.mSendInfo8002.flag + "|");

            base.SetRemotoSendInfo();
        }
    }
}
