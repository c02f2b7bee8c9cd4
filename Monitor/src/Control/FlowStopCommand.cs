/*
 * Stops the flow selected in the active MDI window after the user confirms, using the shared
 * CommInfo 3102 records and adapter 3102 with the controller, app and flow ids. A non-success code
 * raises an alert and puts the message in EndText. Otherwise the returned state is applied, and
 * the result field then chooses between the stop-success text and an info box with the server
 * message.
 */
using CIRData;
using CIRPub;
using CIRComm;

namespace Monitor.Control
{
    public class FlowStopCommand : MdiFlowCommandBase
    {
        public FlowStopCommand()
            : base()
        {
            this.BeginText = "正在停止流程...";
        }

        protected override void RunWithReport()
        {
            CData_Flow flow = GetSelectedFlowFromMdi();
            if (flow == null)
            {
                return;
            }

            System.Windows.MessageBoxResult ret = CIRMessageBox.ShowConfirm(
                string.Format("确定要停止流程: {0} ?", flow.FlowName));
            if (ret == System.Windows.MessageBoxResult.No)
            {
                this.EndText = "操作取消";
                return;
            }

            CommInfo.mSendInfo3102.svrid = flow.Parent.Parent.CtlNode.CtlID;

            CommInfo.mSendInfo3102.appid = flow.Parent.Parent.AppID;

            CommInfo.mSendInfo3102.flowid = flow.FlowID;

            CIRAdapters.MAdapter3102.Run();

            if (CommInfo.mRecvInfo3102.XYM != ERetCode.success)
            {
                CIRMessageBox.ShowAlert(CommInfo.mRecvInfo3102.retmsg);

                this.EndText = "停止操作失败:" + CommInfo.mRecvInfo3102.retmsg;
                return;
            }

            flow.State = CommInfo.mRecvInfo3102.flowstate;

            if (CommInfo.mRecvInfo3102.result == 0)
            {
                this.EndText = "停止成功";
            }
            else
            {
                // A nonzero result leaves EndText empty and shows the server message instead of
                // the success text.
                this.EndText = "";
                CIRMessageBox.ShowInfo(CommInfo.mRecvInfo3102.retmsg);
            }
        }
    }
}
