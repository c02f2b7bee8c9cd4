using CIRData;

namespace CIRComm
{
    /// <summary>
    /// 服务器监控查询
    /// </summary>
    public class LocalDeal2602 : ILocalDeal
    {
        /// <summary>
        /// Does no query; always reports success.
        /// </summary>
        public void run()
        {
            CommInfo.mRecvInfo2602.XYM = ERetCode.success;
        }
    }
}
