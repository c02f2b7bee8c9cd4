/*
 * Sends the licence value from CommInfo.mSendInfo8042 as the whole body of transaction 8042 and
 * records the outcome in CommInfo.mRecvInfo8042.
 */
using System.Linq;
using System.Text;
using CIRPub;

namespace CIRComm
{
    /// <summary>
    /// 权限校验交易适配器
    /// </summary>
    public class Adapter8042:AdapterBase
    {

        /// <summary>
        /// 获得
        /// </summary>
        protected override void GetRemotoRecvInfo()
        {
            base.GetRemotoRecvInfo();
            if (SocketComm.RetCode == 0)
            {
                CommInfo.mRecvInfo8042.XYM = ERetCode.success;
                // On success the raw reply body is passed back unparsed in retmsg; on failure
                // retmsg holds SocketComm.RetMsg instead.
                CommInfo.mRecvInfo8042.retmsg = SocketComm.RecvBody;
            }
            else
            {
                CommInfo.mRecvInfo8042.XYM = ERetCode.failed;
                CommInfo.mRecvInfo8042.retmsg = SocketComm.RetMsg;
            }
            return;
        }
        /// <summary>
        /// 设置
        /// </summary>
        protected override void SetRemotoSendInfo()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(CommInfo.mSendInfo8042.licence);
            // The licence is sent as it is, with no '|' after it.
            SocketComm.SetSendMsg(8042, sb.ToString());
            base.SetRemotoSendInfo();
        }

        public Adapter8042(ILocalDeal localDeal)
            : base(localDeal)
        {

        }
    }
}
