using CIRPub;
using CIRData;

namespace CIRComm
{
    /// <summary>
    /// 置任务重做交易
    /// </summary>
    public class LocalDeal3203 : ILocalDeal
    {
        public void run()
        {
            // The application and flow lookups are not null-checked, so an unknown id throws.
            CData_App app = LocalDealGlobal.CIRData.DataContainer_App.GetByID(CommInfo.mSendInfo3203.appid);
            CData_Flow flow = app.DataContainer_Flow.GetByID(CommInfo.mSendInfo3203.flowid);
            // 检查流程是否处于运行状态
            if (flow.State != EFlowState.fstRunning)
            {
                CommInfo.mRecvInfo3203.retmsg = string.Format("其流程{0}未运行,不能重做该任务", flow.FlowName);
                CommInfo.mRecvInfo3203.XYM = ERetCode.failed;
                return;
            }

            CData_Job job = flow.DataContainer_Modul.GetByName(CommInfo.mSendInfo3203.modulname).DataContainer_Job.GetByName(CommInfo.mSendInfo3203.jobname);
            // The job is set to jrsINIT so it runs again; the module or job lookup throws if the name
            // is unknown.
            job.RunState = EJobRunState.jrsINIT;
            CommInfo.mRecvInfo3203.XYM = ERetCode.success;
        }
    }
}
