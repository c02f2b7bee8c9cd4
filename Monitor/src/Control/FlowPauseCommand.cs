/*
 * Pauses the flow selected in the active MDI monitor window once the user confirms. It fills the
 * shared CommInfo 3103 send record with the controller id, app id, flow id and operation flag 1,
 * then runs adapter 3103 and reads the 3103 receive record. A non-success code shows the server
 * message and puts it in EndText. Success copies the returned state onto the flow.
 */
using CIRData;
using CIRPub;
using CIRComm;

namespace Monitor.Control
{
    public class FlowPauseCommand : MdiFlowCommandBase
    {
        public FlowPauseCommand()
            : base()
        {
            this.BeginText = "正在暂停流程...";
            this.EndText = "暂停成功";
        }

        protected override void RunWithReport()
        {
            CData_Flow flow = GetSelectedFlowFromMdi();
            if (flow == null)
            {
                return;
            }

            System.Windows.MessageBoxResult ret = CIRMessageBox.ShowConfirm(
                string.Format("确定要暂停流程: {0} ?", flow.FlowName));
            // Only an explicit No cancels; any other dialog result goes on to send the request.
            if (ret == System.Windows.MessageBoxResult.No)
            {
                this.EndText = "操作取消";
                return;
            }

            CommInfo.mSendInfo3103.svrid = flow.Parent.Parent.CtlNode.CtlID;

            CommInfo.mSendInfo3103.appid = flow.Parent.Parent.AppID;

            CommInfo.mSendInfo3103.flowid = flow.FlowID;

            CommInfo.mSendInfo3103.opflag = 1;

            CIRAdapters.MAdapter3103.Run();

            if (CommInfo.mRecvInfo3103.XYM != ERetCode.success)
            {
                CIRMessageBox.ShowInfo(CommInfo.mRecvInfo3103.retmsg);

                this.EndText = "暂停操作失败:" + CommInfo.mRecvInfo3103.retmsg;
                return;
            }

            this.EndText = "暂停操作成功";

            flow.State = CommInfo.mRecvInfo3103.flowstate;
        }
    }
}
