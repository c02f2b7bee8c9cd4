using CIRData;
using CIRComm;
using CIRPub;

namespace Monitor.Control
{
    /// <summary>
    /// 锁定任务命令: 3205 with flag "1", the counterpart of the flag "0" request.
    /// </summary>
    public class JobLockCommand : MdiJobCommandBase
    {
        public JobLockCommand()
            : base()
        {
            BeginText = "正在锁定任务...";
            EndText = "锁定任务成功";
        }

        protected override void RunWithReport()
        {
            CData_Job job = GetJobFromMdi();
            if (job == null) return;

            CommInfo.mSendInfo3205.svrid = job.Parent.Parent.Parent.Parent.Parent.Parent.CtlNode.CtlID;
            CommInfo.mSendInfo3205.appid = job.Parent.Parent.Parent.Parent.Parent.Parent.AppID;
            CommInfo.mSendInfo3205.flowid = job.Parent.Parent.Parent.Parent.FlowID;
            CommInfo.mSendInfo3205.jobname = job.Name;
            CommInfo.mSendInfo3205.modulname = job.ModulName;
            CommInfo.mSendInfo3205.flag = "1";//lock

            CIRAdapters.MAdapter3205.Run();

            if (CommInfo.mRecvInfo3205.XYM != ERetCode.success)
            {
                CIRMessageBox.ShowInfo(CommInfo.mRecvInfo3205.retmsg);
                EndText = "锁定任务操作失败:" + CommInfo.mRecvInfo3205.retmsg;
                return;
            }

            job.IsPause = true;
            EndText = "锁定任务操作成功";
        }
    }
}
