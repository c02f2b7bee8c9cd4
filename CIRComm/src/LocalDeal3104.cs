/*
 * Resets a flow in the local simulator. It builds a reset FlowCmd from the app and flow ids and
 * fails if either id is unknown. It then swaps the command into SimulateCtl.MLocalCmdManager and
 * sets the flow's state to fstInit.
 */
using CIRPub;
using CIRData;

namespace CIRComm
{
    public class LocalDeal3104 : ILocalDeal
    {
        public void run()
        {
            FlowCmd cmd = new FlowCmd();
            cmd.appid = CommInfo.mSendInfo3104.appid;
            cmd.flowid = CommInfo.mSendInfo3104.flowid;
            cmd.cmd = EFlowCtlCmd.reset;
            CData_App app = LocalDealGlobal.CIRData.DataContainer_App.GetByID(cmd.appid);
            if (app == null)
            {
                CommInfo.mRecvInfo3104.retmsg = "处理命令出错";
                CommInfo.mRecvInfo3104.XYM = ERetCode.failed;
                return;
            }
            cmd.appname = app.AppName;
            CData_Flow flow = app.DataContainer_Flow.GetByID(cmd.flowid);

            if (flow == null)
            {
                CommInfo.mRecvInfo3104.retmsg = "处理命令出错";
                CommInfo.mRecvInfo3104.XYM = ERetCode.failed;
                return;
            }
            cmd.flowname = flow.FlowName;

            // No state check is made, so a reset is queued whatever state the flow is in.
            LocalDealGlobal.SimulateCtl.MLocalCmdManager.DeleteByCmd(cmd);





            LocalDealGlobal.SimulateCtl.MLocalCmdManager.Add(cmd);

            // Success and the message are set before the state change; e.g. flow "F1" gives the
            // message "流程F1重置成功".
            CommInfo.mRecvInfo3104.XYM = ERetCode.success;
            CommInfo.mRecvInfo3104.retmsg = "流程" + cmd.flowname + "重置成功";

            // The state is set to fstInit only after the command is queued; the reply reports the
            // state read back from the container.
            app.DataContainer_Flow.GetByName(cmd.flowname).State = EFlowState.fstInit;

            CommInfo.mRecvInfo3104.flowstate = app.DataContainer_Flow.GetByName(cmd.flowname).State;
        }
    }
}
