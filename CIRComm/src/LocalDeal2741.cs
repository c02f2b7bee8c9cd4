/*
 * Sets success and the message "交易成功" in CommInfo.mRecvInfo2741 and changes no flow or module
 * data.
 */
using CIRPub;
using CIRData;

namespace CIRComm
{
    /// <summary>
    /// 删除模块
    /// </summary>
    public class LocalDeal2741 : ILocalDeal
    {
        public void run()
        {
            CommInfo.mRecvInfo2741.XYM = ERetCode.success;
            CommInfo.mRecvInfo2741.retmsg = "交易成功";
        }
    }
}
