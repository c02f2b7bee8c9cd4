/*
 * Disables the job shown in the active MDI child. It sends request 3208 with the job's server,
 * app, flow, name, module and a flag taken from mEnable, then mirrors the outcome on the job. The
 * shared CommInfo send and receive records carry the request and reply, so their fields are filled
 * before the adapter runs.
 */
using CIRData;
using CIRComm; 

namespace Monitor.Control
{
    /// <summary>
    /// 任务禁用命令
    /// </summary>
    public class JobDisableCommand : MdiJobCommandBase
    {
        /// <summary>
        /// False here; JobEnableCommand sets it to send flag "1" and enable the job instead.
        /// </summary>
        protected bool mEnable = false;

        /// <summary>
        /// 构造函数
        /// </summary>
        public JobDisableCommand()
            : base()
        {
            BeginText = "正在禁用任务...";
            EndText = "禁用任务成功";
        }

        /// <summary>
        /// 运行命令,并报告状态
        /// </summary>
        protected override void RunWithReport()
        {
            CData_Job job = GetJobFromMdi();
            if (job == null) return;

            //f.通知服务端修改任务状态
            CommInfo.mSendInfo3208.svrid = job.Parent.Parent.Parent.Parent.Parent.Parent.CtlNode.CtlID;
            CommInfo.mSendInfo3208.appid = job.Parent.Parent.Parent.Parent.Parent.Parent.AppID;
            CommInfo.mSendInfo3208.flowid = job.Parent.Parent.Parent.Parent.FlowID;
            CommInfo.mSendInfo3208.jobname = job.Name;
            CommInfo.mSendInfo3208.modulname = job.ModulName;
            CommInfo.mSendInfo3208.flag = mEnable ? "1" : "0";//"1" enable, "0" disable

            CIRAdapters.MAdapter3208.Run();

            if (CommInfo.mRecvInfo3208.XYM != ERetCode.success)
            {
                CIRPub.CIRMessageBox.ShowInfo(CommInfo.mRecvInfo3208.retmsg);
                // The verb in EndText follows mEnable, so one set of messages serves both enable
                // and disable. On failure job.IsEnable is left unchanged.
                EndText = (mEnable ? "启用" : "禁用") + "任务操作失败:" + CommInfo.mRecvInfo3208.retmsg;
                return;
            }

            // The local job object is updated only after the server reports success.
            job.IsEnable = mEnable;
            EndText = (mEnable ? "启用" : "禁用") + "任务操作成功";
        } 
    }
}
