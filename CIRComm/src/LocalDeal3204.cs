/*
 * Marks a job as succeeded in-process, finding it by app id, flow id, module name and job name
 * from CommInfo.mSendInfo3204.
 */
using CIRPub;
using CIRData;

namespace CIRComm
{
    /// <summary>
    /// 置任务执行成功
    /// </summary>
    public class LocalDeal3204 : ILocalDeal
    {
        public void run()
        {
            CData_App app = LocalDealGlobal.CIRData.DataContainer_App.GetByID(CommInfo.mSendInfo3204.appid);
            CData_Flow flow = app.DataContainer_Flow.GetByID(CommInfo.mSendInfo3204.flowid);
            CData_Job job = flow.DataContainer_Modul.GetByName(CommInfo.mSendInfo3204.modulname).DataContainer_Job.GetByName(CommInfo.mSendInfo3204.jobname);

            // A job already at jrsSUCCESS is reported as failed and left unchanged; unlike
            // LocalDeal3203, no flow state check is made.
            if (job.RunState == EJobRunState.jrsSUCCESS)
            {
                CommInfo.mRecvInfo3204.XYM = ERetCode.failed;
                CommInfo.mRecvInfo3204.retmsg = "该任务已成功执行,无需设置";
                return;
            }
            job.RunState = EJobRunState.jrsSUCCESS;

            CommInfo.mRecvInfo3204.XYM = ERetCode.success;
        }
    }
}
