/*
 * Sends a 3204 force-pass request for the job selected in the MDI page. It fills the shared
 * CommInfo send record from the job and its ancestors, runs the adapter, and then reads the shared
 * receive record.
 */
using CIRData;
using CIRComm;
using CIRPub;

namespace Monitor.Control
{
    /// <summary>
    /// 强制通过命令: asks the server (3204) to set the selected job as passed. The job's new state
    /// arrives with the next status refresh.
    /// </summary>
    public class JobSkipCommand : MdiJobCommandBase
    {
        public JobSkipCommand()
            : base()
        {
            BeginText = "正在强制通过任务...";
            EndText = "强制通过任务成功";
        }

        protected override void RunWithReport()
        {
            CData_Job job = GetJobFromMdi();
            if (job == null) return;

            // The server and project ids come from the ancestor six Parent steps above the job,
            // and the flow id from the one four steps above.
            CommInfo.mSendInfo3204.svrid = job.Parent.Parent.Parent.Parent.Parent.Parent.CtlNode.CtlID;
            CommInfo.mSendInfo3204.appid = job.Parent.Parent.Parent.Parent.Parent.Parent.AppID;
            CommInfo.mSendInfo3204.flowid = job.Parent.Parent.Parent.Parent.FlowID;
            CommInfo.mSendInfo3204.jobname = job.Name;
            CommInfo.mSendInfo3204.modulname = job.ModulName;

            CIRAdapters.MAdapter3204.Run();

            // On any code other than success, the server's message is shown and also written into
            // EndText, replacing the constructor's success text.
            if (CommInfo.mRecvInfo3204.XYM != ERetCode.success)
            {
                CIRMessageBox.ShowInfo(CommInfo.mRecvInfo3204.retmsg);
                EndText = "强制通过任务操作失败:" + CommInfo.mRecvInfo3204.retmsg;
                return;
            }

            EndText = "强制通过任务操作成功";
        }
    }
}
