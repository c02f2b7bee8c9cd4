/*
 * Reports success for transaction 2601 without reading any request field or setting a message.
 */
using CIRData;

namespace CIRComm
{
    /// <summary>
    /// 服务器监控查询
    /// </summary>
    public class LocalDeal2601 : ILocalDeal
    {
        public void run()
        {
            CommInfo.mRecvInfo2601.XYM = ERetCode.success;
        }
    }
}
