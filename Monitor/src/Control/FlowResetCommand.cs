/*
 * Resets the flow selected in the MDI area once the user confirms. It fills the shared 3104 send
 * record with the server, application and flow IDs, runs the 3104 adapter, then reads the shared
 * 3104 reply record. On success the flow's State takes the returned state; on failure the reply
 * message is shown. EndText carries the result text that the base class reports.
 */
using CIRData;
using CIRPub;
using WELVEMEX;
using Monitor.Control;

namespace Monitor.Control
{
    /// <summary>
    /// 流程重置
    /// </summary>
    public class FlowResetCommand : MdiFlowCommandBase
    {
        public FlowResetCommand()
        {
            BeginText = "正在重置流程...";
            EndText = "重置成功";
        }

        protected override void RunWithReport()
        {
            CData_Flow flow = GetSelectedFlowFromMdi();
            // With no selected flow it returns before sending anything, and EndText keeps its
            // constructor default.
            if (flow == null)
            {
                return;
            }

            System.Windows.MessageBoxResult result = CIRPub.CIRMessageBox.ShowConfirm(string.Format("确定要重置流程: {0} ?", flow.FlowName));
            if (result == System.Windows.MessageBoxResult.No)
            {
                EndText = "操作取消";
                return;
            }

            // The send record is a shared static, so all three fields must be set before Run; the
            // server and app IDs come from the flow's grandparent.
            CIRComm.CommInfo.mSendInfo3104.svrid = flow.Parent.Parent.CtlNode.CtlID;
            CIRComm.CommInfo.mSendInfo3104.appid = flow.Parent.Parent.AppID;
            CIRComm.CommInfo.mSendInfo3104.flowid = flow.FlowID;
            CIRComm.CIRAdapters.MAdapter3104.Run();
            if (CIRComm.CommInfo.mRecvInfo3104.XYM != CIRComm.ERetCode.success)
            {
                CIRPub.CIRMessageBox.ShowInfo(CIRComm.CommInfo.mRecvInfo3104.retmsg);
                EndText = "重置操作失败:" + CIRComm.CommInfo.mRecvInfo3104.retmsg;
                return;
            }
            // The local flow state is replaced by the server's reported state only after a success
            // code.
            flow.State = CIRComm.CommInfo.mRecvInfo3104.flowstate;
            EndText = "重置操作成功";
        }
    }
}
