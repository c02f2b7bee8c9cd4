/*
 * Asks the server to redo the job selected in the active MDI window, with no confirmation step.
 * The job's sixth ancestor supplies the controller id and app id, and its fourth ancestor supplies
 * the flow id. The job's own name and module name plus flag 1 complete the shared 3203 send record
 * before adapter 3203 runs. A non-success code shows and records the server message.
 */
using CIRData;
using CIRComm;
using CIRPub;

namespace Monitor.Control
{
    public class JobReRunForLeanCommand : MdiJobCommandBase
    {
        public JobReRunForLeanCommand():base()
        {
            this.BeginText = "正在重做任务...";
            this.EndText = "重做任务成功";
        }

        protected override void RunWithReport()
        {
            CData_Job job = GetJobFromMdi();
            if (job == null)
            {
                return;
            }

            CommInfo.mSendInfo3203.svrid = job.Parent.Parent.Parent.Parent.Parent.Parent.CtlNode.CtlID;

            CommInfo.mSendInfo3203.appid = job.Parent.Parent.Parent.Parent.Parent.Parent.AppID;

            CommInfo.mSendInfo3203.flowid = job.Parent.Parent.Parent.Parent.FlowID;

            CommInfo.mSendInfo3203.jobname = job.Name;

            CommInfo.mSendInfo3203.modulname = job.ModulName;

            CommInfo.mSendInfo3203.flag = 1;

            CIRAdapters.MAdapter3203.Run();

            if (CommInfo.mRecvInfo3203.XYM != ERetCode.success)
            {
                CIRMessageBox.ShowInfo(CommInfo.mRecvInfo3203.retmsg);

                this.EndText = "重做任务操作失败:" + CommInfo.mRecvInfo3203.retmsg;
                return;
            }

            this.EndText = "重做任务成功";
        }
    }
}
