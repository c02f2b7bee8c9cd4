/*
 * Sends a schedule-configuration save request as transaction 8001 and turns the socket result into
 * mRecvInfo8001. SetRemotoSendInfo builds the request body and then calls the base step.
 * GetRemotoRecvInfo calls the base step first and then reads the return code. A nonzero code marks
 * the reply failed and copies the remote message; zero marks it successful with a fixed local
 * message.
 */
namespace CIRComm
{
    /// <summary>
    /// 保存调度配置
    /// </summary>
    public class Adapter8001 : AdapterBase
    {
        /// <summary>
        /// 保存调度配置
        /// </summary>
        /// <param name="localDeal"></param>
        public Adapter8001(ILocalDeal localDeal)
            : base(localDeal)
        {
        }
        /// <summary>
        /// 获取接收信息
        /// </summary>        
        protected override void GetRemotoRecvInfo()
        {
            base.GetRemotoRecvInfo();

            // Only RetCode decides the outcome. The reply body is not read for this transaction.
            if (SocketComm.RetCode != 0)
            {
                CommInfo.mRecvInfo8001.XYM = ERetCode.failed;
                CommInfo.mRecvInfo8001.retmsg = SocketComm.RetMsg;
                return;
            }
            else
            {
                CommInfo.mRecvInfo8001.XYM = ERetCode.success;
                CommInfo.mRecvInfo8001.retmsg = "保存成功";
            }
            
        }
        /// <summary>
        /// 设置发送信息
        /// </summary>
        protected override void SetRemotoSendInfo()
        {
            // The body is a literal "0" field, a '|' separator, then the config XML unchanged. For
            // XML "<a/>" the body is "0|<a/>". It is set before the base step is called.
            SocketComm.SetSendMsg(8001, "0" + "|" + CommInfo.mSendInfo8001.ctlconfxml);

            base.SetRemotoSendInfo();
        }
    }
}
