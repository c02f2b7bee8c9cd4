using CIRData;
using CIRComm;
using CIRPub;

namespace Monitor.Control
{
    /// <summary>
    /// Starts the flow selected in the active MDI page after the operator confirms, as
    /// FlowStartFromResourceTreeCommand does for the resource tree.
    /// </summary>
    public class FlowStartCommand : MdiFlowCommandBase
    {
        public FlowStartCommand() : base()
        {
            BeginText = "正在启动流程...";
            EndText = "启动成功";
        }

        protected override void RunWithReport()
        {
            CData_Flow flow = GetSelectedFlowFromMdi();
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
