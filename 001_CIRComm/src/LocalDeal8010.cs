namespace CIRComm
{
    /// <summary>
    /// 外部调度
    /// </summary>
    public class LocalDeal8010:ILocalDeal
    {
        /// <summary>
        /// 设置成功返回结果
        /// </summary>
        public void run()
        {
            // This fills the 8043 reply record, not one for 8010, so callers read the result from
            // mRecvInfo8043.
            CommInfo.mRecvInfo8043.XYM = ERetCode.success;
            CommInfo.mRecvInfo8043.retmsg = "";
        }
    }
}
