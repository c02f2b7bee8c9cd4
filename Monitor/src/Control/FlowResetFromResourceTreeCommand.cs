/*
 * Resets the flow selected in the resource tree after the user confirms. The request goes out
 * through the shared 3104 send object and adapter, and the result is read from the shared 3104
 * reply. On success the flow's State takes the state the server returned; otherwise the server's
 * message is shown and kept in the end text.
 */
using CIRComm;
using CIRData;
using CIRPub;

namespace Monitor.Control
{
    /// <summary>
    /// 流程重置命令
    /// </summary>
    public class FlowResetFromResourceTreeCommand : TreeFlowCommandBase
    {
        public FlowResetFromResourceTreeCommand()
        {
            BeginText = "正在重置流程...";
            EndText = "重置成功";
        }

        protected override void RunWithReport()
        {
            CData_Flow selectedFlow = GetSelectedFlow();
            if (selectedFlow == null)
            {
                return;
            }
            //确认是否重置
            System.Windows.MessageBoxResult result = CIRMessageBox.ShowConfirm(string.Format("确定要重置流程: {0} ?", selectedFlow.FlowName));
            // Only No cancels; any other result goes on to send the request.
            if (result == System.Windows.MessageBoxResult.No)
            {
                EndText = "操作取消";
                return;
            }

            //发送请求重置流程包
            CommInfo.mSendInfo3104.svrid = selectedFlow.Parent.Parent.CtlNode.CtlID;
            // The app id, like the server id above, comes from the flow's grandparent node.
            CommInfo.mSendInfo3104.appid = selectedFlow.Parent.Parent.AppID;
            CommInfo.mSendInfo3104.flowid = selectedFlow.FlowID;

            //发送重置流程请求
            CIRAdapters.MAdapter3104.Run();

            //回应包处理
            if (CommInfo.mRecvInfo3104.XYM != ERetCode.success)
            {
                CIRMessageBox.ShowInfo(CommInfo.mRecvInfo3104.retmsg);
                EndText = "重置操作失败:" + CommInfo.mRecvInfo3104.retmsg;
                return;
            }

            selectedFlow.State = CommInfo.mRecvInfo3104.flowstate;
            // EndText stays on the command between runs, and a cancel or failure changes it, so
            // every success sets it back.
            EndText = "重置成功";
        }
    }
}
