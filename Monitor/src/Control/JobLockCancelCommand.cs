using System.Windows;
using WELVEMEX;
using WPF.MDI;
using CIRData;
using CIRComm;
using CIRPub;

namespace Monitor.Control
{
    public class JobLockCancelCommand : MdiJobCommandBase
    {
        /// <summary>
        /// False here; JobLockCommand sets it to send flag "1" and lock the job instead.
        /// </summary>
        protected bool mLock = false;

        /// <summary>
        /// 构造函数
        /// </summary>
        public JobLockCancelCommand()
        {
            // Status bar texts shown before and after the unlock request.
            BeginText = "正在解锁任务...";
            EndText = "解锁任务成功";
        }

        /// <summary>
        /// 解锁任务
        /// </summary>
        protected override void RunWithReport()
        {
            CData_Job selectedJob = GetJobFromMdi();
            if (selectedJob == null)
            {
                return;
            }

            //解锁任务
            CommInfo.mSendInfo3205.svrid = selectedJob.Parent.Parent.Parent.Parent.Parent.Parent.CtlNode.CtlID;
            CommInfo.mSendInfo3205.appid = selectedJob.Parent.Parent.Parent.Parent.Parent.Parent.AppID;
            CommInfo.mSendInfo3205.flowid = selectedJob.Parent.Parent.Parent.Parent.FlowID;
            CommInfo.mSendInfo3205.jobname = selectedJob.Name;
            CommInfo.mSendInfo3205.modulname = selectedJob.ModulName;
            CommInfo.mSendInfo3205.flag = mLock ? "1" : "0";

            CIRAdapters.MAdapter3205.Run();
            // On failure the server's message is shown in a box and the status bar, and the job's
            // local state is left unchanged.
            if (CommInfo.mRecvInfo3205.XYM != ERetCode.success)
            {
                CIRMessageBox.ShowInfo(CommInfo.mRecvInfo3205.retmsg);
                EndText = (mLock ? "锁定" : "解锁") + "任务操作失败:" + CommInfo.mRecvInfo3205.retmsg;
                return;
            }
            // The local pause flag is changed only after the server reports success.
            selectedJob.IsPause = mLock;
            EndText = (mLock ? "锁定" : "解锁") + "任务操作成功";
        }
    }
}
