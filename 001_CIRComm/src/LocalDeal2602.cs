using CIRData;

namespace CIRComm
{
    /// <summary>
    /// 服务器监控查询
    /// </summary>
    public class LocalDeal2602 : ILocalDeal
    {
        /// <summary>
        /// Does no query; always reports success, and writes to the 2601 reply, not a 2602 one.
        /// </summary>
        public void run()
        {
            CommInfo.mRecvInfo2601.XYM = ERetCode.success;
        }
    }
}
