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
            CommInfo.mRecvInfo8010.XYM = ERetCode.success;
            CommInfo.mRecvInfo8010.retmsg = "";
        }
    }
}
