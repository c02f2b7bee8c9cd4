/*
 * Re-runs the job picked in the active MDI window. Ids from the job and its ancestors fill the
 * shared 3203 send record, the 3203 adapter runs, and the 3203 reply then selects either the
 * failure text or the success text.
 */
using CIRData;
using CIRComm;
using CIRPub;

namespace Monitor.Control
{
    public class JobReRunCommand : MdiJobCommandBase
    {
        public JobReRunCommand()
        {
            BeginText = "正在重做任务...";
            EndText = "重做任务成功";
        }

        protected override void RunWithReport()
        {
            CData_Job c = GetJobFromMdi();
            if (c == null)
                return;

            // Server and app ids come from the ancestor six Parent levels up; the flow id comes
            // from the ancestor four levels up.
            CommInfo.mSendInfo3203.svrid = c.Parent.Parent.Parent.Parent.Parent.Parent.CtlNode.CtlID;
            CommInfo.mSendInfo3203.appid = c.Parent.Parent.Parent.Parent.Parent.Parent.AppID;
            CommInfo.mSendInfo3203.flowid = c.Parent.Parent.Parent.Parent.FlowID;
            CommInfo.mSendInfo3203.jobname = c.Name;
            CommInfo.mSendInfo3203.modulname = c.ModulName;
            CommInfo.mSendInfo3203.flag = 0;
            CIRAdapters.MAdapter3203.Run();
            if (CommInfo.mRecvInfo3203.XYM != ERetCode.success)
            {
                CIRMessageBox.ShowInfo(CommInfo.mRecvInfo3203.retmsg);
                this.EndText = "重做任务操作失败:" + CommInfo.mRecvInfo3203.retmsg;
                return;
            }

            // EndText is reset here because an earlier failed run on this instance leaves its
            // message in EndText.
            this.EndText = "重做任务成功";
            return;
        }
    }
}
