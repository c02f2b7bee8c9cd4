using CIRData;
using CIRComm;
using CIRPub;

namespace Monitor.Control
{
    /// <summary>
    /// 启用任务命令: 3208 with flag "1", the counterpart of the flag "0" request.
    /// </summary>
    public class JobEnableCommand : MdiJobCommandBase
    {
        public JobEnableCommand()
            : base()
        {
            BeginText = "正在启用任务...";
            EndText = "启用任务成功";
        }

        protected override void RunWithReport()
        {
            CData_Job job = GetJobFromMdi();
            if (job == null) return;

            CommInfo.mSendInfo3208.svrid = job.Parent.Parent.Parent.Parent.Parent.Parent.CtlNode.CtlID;
            CommInfo.mSendInfo3208.appid = job.Parent.Parent.Parent.Parent.Parent.Parent.AppID;
            CommInfo.mSendInfo3208.flowid = job.Parent.Parent.Parent.Parent.FlowID;
            CommInfo.mSendInfo3208.jobname = job.Name;
            CommInfo.mSendInfo3208.modulname = job.ModulName;
            CommInfo.mSendInfo3208.flag = "1";//enable

            CIRAdapters.MAdapter3208.Run();

            if (CommInfo.mRecvInfo3208.XYM != ERetCode.success)
            {
                CIRMessageBox.ShowInfo(CommInfo.mRecvInfo3208.retmsg);
                EndText = "启用任务操作失败:" + CommInfo.mRecvInfo3208.retmsg;
                return;
            }

            job.IsEnable = true;
            EndText = "启用任务操作成功";
        }
    }
}
