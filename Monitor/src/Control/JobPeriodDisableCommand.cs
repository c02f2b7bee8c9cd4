/*
 * Disables the date check of the job selected in the active MDI child. It fills the shared 3209
 * request from the job and its ancestors and runs the 3209 adapter, then on success clears the
 * job's IsPeriodEnb flag. On failure it shows the server message, puts it into EndText and leaves
 * the local flag unchanged.
 */
using CIRComm;
using CIRData;

namespace Monitor.Control
{
    /// <summary>
    /// 禁用任务的日期判断
    /// </summary>
    public class JobPeriodDisableCommand : MdiJobCommandBase
    {
        public JobPeriodDisableCommand()
        {
            BeginText = "正在禁用任务日期判断...";
            EndText = "禁用任务日期判断成功";
        }
        /// <summary>
        /// 具体操作，由子类完成
        /// </summary>
        protected override void RunWithReport()
        {
            var job = GetJobFromMdi();
            if (job == null) { return; }
            // The server ID and application ID are read from the ancestor six Parent levels above
            // the job, while the flow ID comes from four levels up.
            CommInfo.mSendInfo3209.svrid = job.Parent.Parent.Parent.Parent.Parent.Parent.CtlNode.CtlID;
            CommInfo.mSendInfo3209.appid = job.Parent.Parent.Parent.Parent.Parent.Parent.AppID;
            CommInfo.mSendInfo3209.flowid = job.Parent.Parent.Parent.Parent.FlowID;
            CommInfo.mSendInfo3209.jobname = job.Name;
            CommInfo.mSendInfo3209.modulname = job.ModulName;
            //flag(0禁用 1启用）
            CommInfo.mSendInfo3209.flag = "0";
            CIRAdapters.MAdapter3209.Run();
            if (CommInfo.mRecvInfo3209.XYM != ERetCode.success)
            {
                CIRPub.CIRMessageBox.ShowInfo(CommInfo.mRecvInfo3209.retmsg);
                EndText = "禁用任务日期判断操作失败:" + CommInfo.mRecvInfo3209.retmsg;
                return;
            }
            job.IsPeriodEnb = false;
              EndText = "禁用任务日期判断操作成功:"  ;
        }
    }
}
