/*
 * Pauses the flow selected in the resource tree after the user confirms. It fills the shared
 * request for message 3103 with opflag 1 and runs the adapter. On success, the flow takes the
 * state the server returns; otherwise the server message is shown.
 */
using CIRData;
using CIRResources;
using CIRPub;
using System.Windows;
using CIRComm;

namespace Monitor.Control
{     
    /// <summary>
    /// 右键菜单暂停流程
    /// </summary>
    public class FlowPauseFromResourceTreeCommand : TreeFlowCommandBase
    {
        public FlowPauseFromResourceTreeCommand()
        {
            this.BeginText = "正在暂停流程...";
            this.EndText = "暂停成功";
        }

        protected override void RunWithReport()
        {
            CData_Flow df = GetSelectedFlow();
            if (df == null)
            {
                return;
            }

            MessageBoxResult result = CIRMessageBox.ShowConfirm(string.Format("确定要暂停流程: {0} ?", df.FlowName));
            // Only an explicit No cancels; any other result goes ahead with the pause.
            if (result == MessageBoxResult.No)
            {
                this.EndText = "操作取消";
                return;
            }

            // The server id comes from the control node two levels up from the flow, through the
            // same parent that gives the app id.
            CommInfo.mSendInfo3103.svrid = df.Parent.Parent.CtlNode.CtlID;
            CommInfo.mSendInfo3103.appid = df.Parent.Parent.AppID;
            CommInfo.mSendInfo3103.flowid = df.FlowID;

            CommInfo.mSendInfo3103.opflag = 1;
            CIRAdapters.MAdapter3103.Run();
            if (CommInfo.mRecvInfo3103.XYM != ERetCode.success)
            {
                CIRMessageBox.ShowInfo(CommInfo.mRecvInfo3103.retmsg);
                this.EndText = "暂停操作失败:" + CommInfo.mRecvInfo3103.retmsg;
                return;
            }
            else
            {
                df.State = CommInfo.mRecvInfo3103.flowstate;
                this.EndText = "暂停操作成功";
            }
        }
    }
}
