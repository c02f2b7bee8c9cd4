using CIRComm;
using CIRData;
using CIRPub;
using System.Windows;

namespace Monitor.Control
{
    /// <summary>
    /// Takes the pause off the flow selected in the resource tree (3103 with opflag 0), as
    /// FlowUnPauseCommand does for the active MDI page.
    /// </summary>
    public class FlowUnPauseFromResourceTreeCommand : TreeFlowCommandBase
    {
        public FlowUnPauseFromResourceTreeCommand()
        {
            BeginText = "正在取消暂停流程...";
            EndText = "取消暂停成功";
        }

        protected override void RunWithReport()
        {
            CData_Flow mFlow = GetSelectedFlow();
            if (mFlow == null)
            {
                return;
            }

            MessageBoxResult ret = CIRMessageBox.ShowConfirm("确定要取消暂停流程: " + mFlow.FlowName + " ?");
            if (ret == MessageBoxResult.No)
            {
                EndText = "操作取消";
                return;
            }
            CommInfo.mSendInfo3103.svrid = mFlow.Parent.Parent.CtlNode.CtlID;
            CommInfo.mSendInfo3103.appid = mFlow.Parent.Parent.AppID;
            CommInfo.mSendInfo3103.flowid = mFlow.FlowID;
            CommInfo.mSendInfo3103.opflag = 0;

            CIRAdapters.MAdapter3103.Run();

            if (CommInfo.mRecvInfo3103.XYM != ERetCode.success)
            {
                CIRMessageBox.ShowInfo(CommInfo.mRecvInfo3103.retmsg);
                EndText = "取消暂停操作失败:" + CommInfo.mRecvInfo3103.retmsg;
                return;
            }

            mFlow.State = CommInfo.mRecvInfo3103.flowstate;
            EndText = "取消暂停操作成功";
        }
    }
}
