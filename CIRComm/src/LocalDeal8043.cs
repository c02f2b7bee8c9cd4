namespace CIRComm
{
    /// <summary>
    /// 本地调度
    /// 具体功能号的具体功能实现
    /// </summary>
    public class LocalDeal8043 : ILocalDeal
    {
        /// <summary>
        /// 设置成功返回结果
        /// </summary>
        public void run()
        {
            // Success is set with no server exchange. This is a local-only handler.
            CommInfo.mRecvInfo8043.XYM = ERetCode.success;
            CommInfo.mRecvInfo8043.retmsg = "";
        }
    }
}
