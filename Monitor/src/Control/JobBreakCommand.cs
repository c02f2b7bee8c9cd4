/*
 * Sends an interrupt request for the job selected in the current MDI window and reports the
 * outcome through EndText. RunWithReport fills the shared request object for message 3206 from the
 * job and its ancestor nodes, runs the matching adapter, then reads the shared reply object. The
 * request fields must all be set before Run is called, because the adapter reads them from that
 * shared object.
 */
using CIRComm;
using CIRData;
using CIRPub;
using CIRResources;
using WELVEMEX;

namespace Monitor.Control
{
    public class JobBreakCommand : MdiJobCommandBase
    {
        public JobBreakCommand()
        {
            this.BeginText = "正在中断任务...";
            this.EndText = "中断任务成功";
        }
        protected override void RunWithReport()
        {
            CData_Job job = this.GetJobFromMdi();
            // With no selected job nothing is sent, and the end text keeps the value set in the
            // constructor.
            if (job == null)
            {
                return;
            }

            CommInfo.mSendInfo3206.svrid = job.Parent.Parent.Parent.Parent.Parent.Parent.CtlNode.CtlID;
            CommInfo.mSendInfo3206.appid = job.Parent.Parent.Parent.Parent.Parent.Parent.AppID;
            CommInfo.mSendInfo3206.flowid = job.Parent.Parent.Parent.Parent.FlowID;
            CommInfo.mSendInfo3206.jobname = job.Name;
            CommInfo.mSendInfo3206.modulname = job.ModulName;
            CommInfo.mSendInfo3206.flag = "1";
 
            CIRAdapters.MAdapter3206.Run();
            // Any code other than success shows the server message and puts it in the end text.
            if (CommInfo.mRecvInfo3206.XYM != ERetCode.success)
            {
                CIRMessageBox.ShowInfo(CommInfo.mRecvInfo3206.retmsg);
                this.EndText = "中断任务操作失败:"+CommInfo.mRecvInfo3206.retmsg;
                return;
            }
            this.EndText = "中断任务操作成功";
            
        }
    }
}
