/*
 * Handles a job pause request. It walks from app ID to flow ID to module name to job name to reach
 * one job. When flag is "1" it marks the job paused, or refuses with failed if it is already
 * paused. Any other flag value changes nothing and still reports success.
 */
using CIRData;

namespace CIRComm
{
    /// <summary>
    /// JOB的相关操作
    /// </summary>
    public class LocalDeal3206 : ILocalDeal
    {
        public void run()
        {
            //1.把Job设置为暂停
            //1.1.已经暂停的话返回错误信息

            CData_App myCData_App = LocalDealGlobal.CIRData.DataContainer_App.GetByID(CommInfo.mSendInfo3206.appid);

            CData_Flow myCData_Flow = myCData_App.DataContainer_Flow.GetByID(CommInfo.mSendInfo3206.flowid);
            CData_Modul myCData_Modul = myCData_Flow.DataContainer_Modul.GetByName(CommInfo.mSendInfo3206.modulname);
            CData_Job myCData_Job = myCData_Modul.DataContainer_Job.GetByName(CommInfo.mSendInfo3206.jobname);

            if (CommInfo.mSendInfo3206.flag == "1")
            {
                if (myCData_Job.IsPause)
                {
                    CommInfo.mRecvInfo3206.XYM = ERetCode.failed;
                    CommInfo.mRecvInfo3206.retmsg = "该任务已停止,无需设置";
                    return;
                }
                // The pause is set on the in-memory job only. Nothing is written to a file here.
                myCData_Job.IsPause = true;
            }
            CommInfo.mRecvInfo3206.XYM = ERetCode.success;

        }
    }
}
