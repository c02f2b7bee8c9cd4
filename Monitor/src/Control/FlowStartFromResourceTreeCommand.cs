/*
 * Starts the flow selected in the resource tree after the user confirms, sending the flow's
 * controller id, app id and flow id through the shared CommInfo 3101 records and adapter 3101. A
 * non-success reply shows the server message and records it in EndText. Success copies the
 * returned flow state onto the flow before the success text is set.
 */
using CIRData;
using CIRComm;
using CIRPub;

namespace Monitor.Control
{
    public class FlowStartFromResourceTreeCommand : TreeFlowCommandBase
    {
        public FlowStartFromResourceTreeCommand() : base() 
        {
            BeginText = "正在启动流程...";
            EndText = "启动成功";
        }

        protected override void RunWithReport()
        {   
            CData_Flow flow = GetSelectedFlow();
            if (flow == null)
            {
                return;
            }

            System.Windows.MessageBoxResult ret = CIRMessageBox.ShowConfirm(
                string.Format("确定要启动流程: {0} ?", flow.FlowName));            
            if (ret == System.Windows.MessageBoxResult.No)
            {
                EndText = "操作取消";
                return;
            }

            // The flow's grandparent carries both the controller node and the app id used to
            // address the request.
            CommInfo.mSendInfo3101.svrid = flow.Parent.Parent.CtlNode.CtlID;

            CommInfo.mSendInfo3101.appid = flow.Parent.Parent.AppID;

            CommInfo.mSendInfo3101.flowid = flow.FlowID;

            CIRAdapters.MAdapter3101.Run();

            if (CommInfo.mRecvInfo3101.XYM != ERetCode.success)
            {
                CIRMessageBox.ShowInfo(CommInfo.mRecvInfo3101.retmsg);
                EndText = "启动操作失败:" + CommInfo.mRecvInfo3101.retmsg;
                return;
            }

            flow.State = CommInfo.mRecvInfo3101.flowstate;

            EndText = "启动操作成功";
        }
    }
}
