/*
 * Stops the flow selected in the resource tree. After the user confirms, it fills the shared 3102
 * send record with the server, app and flow IDs and runs the 3102 adapter. It then reads the reply
 * from the shared 3102 receive record, and the reply's status decides the text left in EndText.
 * When the call succeeds, the flow's State is taken from the reply.
 */
using CIRData;
using CIRComm;
using CIRPub;

using System.Windows;  

namespace Monitor.Control
{
    /// <summary>
    /// 任务树选中Flow用的命令
    /// </summary>
    public class FlowStopFromResourceTreeCommand : TreeFlowCommandBase
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public FlowStopFromResourceTreeCommand()
            : base()
        {
            BeginText = "正在停止流程...";
        }

        /// <summary>
        /// 运行命令,并报告状态
        /// </summary>
        protected override void RunWithReport()
        {
            CData_Flow flow = GetSelectedFlow();
            if (flow == null) return;

            //0.确认
            MessageBoxResult result = CIRMessageBox.ShowConfirm(
                string.Format("确定要停止流程: {0} ?", flow.FlowName));
            // Only an explicit No cancels; any other result from the confirm box goes on to the
            // stop request.
            if (result == MessageBoxResult.No)
            {
                EndText = "操作取消";
                return;
            }

            //f.通知服务端状态修改
            CommInfo.mSendInfo3102.svrid = flow.Parent.Parent.CtlNode.CtlID;
            CommInfo.mSendInfo3102.appid = flow.Parent.Parent.AppID;
            CommInfo.mSendInfo3102.flowid = flow.FlowID;

            // The reply is read from mRecvInfo3102 right after this call, so every send field
            // above must be set first.
            CIRAdapters.MAdapter3102.Run();

            if (CommInfo.mRecvInfo3102.XYM != ERetCode.success)
            {
                CIRPub.CIRMessageBox.ShowAlert(CommInfo.mRecvInfo3102.retmsg);
                EndText = "停止操作失败:" + CommInfo.mRecvInfo3102.retmsg;
                return;
            }

            // State is updated whenever the call succeeded, even when result is nonzero and an
            // extra message follows.
            flow.State = CommInfo.mRecvInfo3102.flowstate;

            if (CommInfo.mRecvInfo3102.result == 0)
            {
                EndText = "停止成功";
                return;
            }

            //返回信息为true为其他报警
            CIRMessageBox.ShowInfo(CommInfo.mRecvInfo3102.retmsg);
            // A nonzero result has already shown retmsg in a message box, so EndText is cleared
            // instead of reporting success.
            EndText = "";
        }
    }
}
