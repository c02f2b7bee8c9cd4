/*
 * Sends request 3209 with flag "1" for the job shown in the active MDI window. Only when the
 * server answers success is the local job's IsPeriodEnb set to true.
 */
using CIRData;
using CIRComm;

namespace Monitor.Control
{
    public class JobPeriodEnableCommand : MdiJobCommandBase
    {
        public JobPeriodEnableCommand()
        {
            BeginText = "正在启用任务日期判断...";
            EndText = "启用日期判断成功";
        }

        protected override void RunWithReport()
        {
            // With no job in the current MDI window, nothing is sent.
            CData_Job data_job = GetJobFromMdi();
            if (data_job == null)
            {
                return;
            }

            // The server and application IDs come from the object six Parent levels above the job;
            // the flow ID comes from four levels up.
            CommInfo.mSendInfo3209.svrid =
                data_job.Parent.Parent.Parent.Parent.Parent.Parent.CtlNode.CtlID;
            CommInfo.mSendInfo3209.appid =
                data_job.Parent.Parent.Parent.Parent.Parent.Parent.AppID;
            CommInfo.mSendInfo3209.flowid = data_job.Parent.Parent.Parent.Parent.FlowID;
            CommInfo.mSendInfo3209.jobname = data_job.Name;
            CommInfo.mSendInfo3209.modulname = data_job.ModulName;
            CommInfo.mSendInfo3209.flag = "1";

            CIRAdapters.MAdapter3209.Run();

            if (CommInfo.mRecvInfo3209.XYM != ERetCode.success)
            {
                CIRPub.CIRMessageBox.ShowInfo(CommInfo.mRecvInfo3209.retmsg);

                EndText = "启用日期判断操作失败:" + CommInfo.mRecvInfo3209.retmsg;
                return;
            }

            //更新数据
            data_job.IsPeriodEnb = true;

            EndText = "启用日期判断操作成功";
        }
    }
}
