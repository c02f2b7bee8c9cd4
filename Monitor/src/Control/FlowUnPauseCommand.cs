/*
 * Resumes a paused flow chosen in the MDI view: after the user confirms, it fills the shared 3103
 * send record, runs the 3103 adapter, then reads the shared 3103 receive record, updating the
 * flow's state only on success.
 */
using CIRComm;
using CIRData;
using CIRPub;
using CIRResources;
using System.Windows;

namespace Monitor.Control
{
    public class FlowUnPauseCommand : MdiFlowCommandBase
    {
        public FlowUnPauseCommand()
        {
            BeginText = "正在取消暂停流程...";
            EndText = "取消暂停成功";
        }

        protected override void RunWithReport()
        {
            var mFlow = GetSelectedFlowFromMdi();
            // With no selected flow the method returns and EndText keeps its constructor value.
            if (mFlow == null)
            {
                return;
            }

            MessageBoxResult ret = CIRMessageBox.ShowConfirm("确定要取消暂停流程: " + mFlow.FlowName + " ?");
            // Only an explicit No cancels; any other result goes on to send the request.
            if (ret == MessageBoxResult.No)
            {
                EndText = "操作取消";
                return;
            }
            // The server and app IDs come from the flow's grandparent.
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

            // The local flow takes the state the reply reports rather than an assumed one.
            mFlow.State = CommInfo.mRecvInfo3103.flowstate;
            EndText = "取消暂停操作成功";
        }
    }
}
