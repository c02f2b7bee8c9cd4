/*
 * Sets or clears the pause lock on one job by toggling its IsPause flag. The job is found by
 * application id, flow id, module name and job name.
 */
using CIRData;

namespace CIRComm
{
    /// <summary>
    /// 设置任务锁
    /// </summary>
    public class LocalDeal3205:ILocalDeal
    {
  
        #region ILocalDeal 成员

        public void run()
        {

            // Each lookup result is used directly, so every id and name in the request must refer
            // to an existing object.
            CData_App app = LocalDealGlobal.CIRData.DataContainer_App.GetByID(CommInfo.mSendInfo3205.appid);
            CData_Flow flow = app.DataContainer_Flow.GetByID(CommInfo.mSendInfo3205.flowid);
            CData_Modul modul = flow.DataContainer_Modul.GetByName(CommInfo.mSendInfo3205.modulname);
            CData_Job job = modul.DataContainer_Job.GetByName(CommInfo.mSendInfo3205.jobname);
            //锁状态：1加锁；0解锁
            if (CommInfo.mSendInfo3205.flag == "1")
            {
                // Locking an already locked job, or unlocking an unlocked one, reports failed and
                // leaves the job unchanged.
                if (job.IsPause == true)
                {
                    CommInfo.mRecvInfo3205.XYM = ERetCode.failed;
                    CommInfo.mRecvInfo3205.retmsg = "该任务已锁,无需设置";
                    return;
                }
                job.IsPause = true;
            }
            else if (CommInfo.mSendInfo3205.flag == "0")
            {
                if (job.IsPause == false)
                {
                    CommInfo.mRecvInfo3205.XYM = ERetCode.failed;
                    CommInfo.mRecvInfo3205.retmsg = "该任务已解锁,无需设置";
                    return;
                }
                job.IsPause = false;
            }
            // A flag other than "1" or "0" reaches this line without touching the job and is still
            // reported as success.
            CommInfo.mRecvInfo3205.XYM = ERetCode.success;
        }

        #endregion
    }
}
