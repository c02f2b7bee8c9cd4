/*
 * Answers request 1122 locally, without the socket: it reports success and fills filemsg with a
 * fixed sample log line.
 */
namespace CIRComm
{
    public class LocalDeal1122:ILocalDeal
    {
        #region ILocalDeal 成员
        public void run()
        {
            //以下为本地演练数据
            CommInfo.mRecvInfo1122.XYM = ERetCode.success;
            CommInfo.mRecvInfo1122.filemsg = "JOB: [Flow_main_ParallelNode0] 开始运行JOB: [Flow_rootnode] 运行成功 启动时间为: 2012/5/7 20:36:59 结束时间为: 2012/5/7 20:37:20";

        }
        #endregion

    }
}
