/*
 * Answers request 3210 locally with success and a fixed informational message; no job information
 * is looked up.
 */
namespace CIRComm
{
    public class LocalDeal3210:ILocalDeal
    {
        #region ILocalDeal 成员
        public void run()
        {
            CommInfo.mRecvInfo3210.retmsg = "该版本暂未提供指定任务运行信息查询";
            CommInfo.mRecvInfo3210.XYM = ERetCode.success;
        }
        #endregion

    }
}
