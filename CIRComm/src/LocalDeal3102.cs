/*
 * Handles a stop request for one flow locally. run builds a stop FlowCmd from the request's app
 * and flow IDs, resolves their names, and queues the command in
 * LocalDealGlobal.SimulateCtl.MLocalCmdManager unless the flow is already stopping or stopped.
 * Once the command is queued, run marks the flow fstQuitting and reports its state.
 */
using CIRData;
using System.CodeDom.Compiler;
using CIRPub;

namespace CIRComm
{
    public class LocalDeal3102 : ILocalDeal
    {
        public void run()
        {
            FlowCmd cmd = new FlowCmd();
            cmd.appid = CommInfo.mSendInfo3102.appid;
            cmd.flowid = CommInfo.mSendInfo3102.flowid;
            cmd.cmd = EFlowCtlCmd.stop;

            CData_App app = LocalDealGlobal.CIRData.DataContainer_App.GetByID(cmd.appid);
            // A missing app or a missing flow gives the same generic failure message, and nothing
            // is queued.
            if (app == null)
            {
                CommInfo.mRecvInfo3102.retmsg = "处理命令出错";
                CommInfo.mRecvInfo3102.XYM = ERetCode.failed;

                return;
            }
            cmd.appname = app.AppName;
            CData_Flow flow = app.DataContainer_Flow.GetByID(cmd.flowid);
            if (flow == null)
            {
                CommInfo.mRecvInfo3102.retmsg = "处理命令出错";
                CommInfo.mRecvInfo3102.XYM = ERetCode.failed;

                return;
            }
            cmd.flowname = flow.FlowName;

            // The state check runs only when mFlow has an entry with this app ID and flow ID;
            // without such an entry the stop is queued whatever the flow's state.
            for (int i = 0; i < LocalDealGlobal.SimulateCtl.MLocalCmdManager.mFlow.Count; i++)
            {
                if (cmd.appid == LocalDealGlobal.SimulateCtl.MLocalCmdManager.mFlow[i].appid &&
                    cmd.flowid == LocalDealGlobal.SimulateCtl.MLocalCmdManager.mFlow[i].flowid)
                {
                    if (flow.State == EFlowState.fstQuitting)
                    {
                        CommInfo.mRecvInfo3102.XYM = ERetCode.failed;
                        CommInfo.mRecvInfo3102.retmsg = "流程" + cmd.flowname + "正在停止";
                        return;
                    }
                    else if (flow.State == EFlowState.fstQuit)
                    {
                        CommInfo.mRecvInfo3102.XYM = ERetCode.failed;
                        CommInfo.mRecvInfo3102.retmsg = "流程" + cmd.flowname + "已经停止";
                        return;
                    }
                }
            }

            LocalDealGlobal.SimulateCtl.MLocalCmdManager.DeleteByCmd(cmd);
            LocalDealGlobal.SimulateCtl.MLocalCmdManager.Add(cmd);

            CommInfo.mRecvInfo3102.XYM = ERetCode.success;
            CommInfo.mRecvInfo3102.retmsg = "流程" + cmd.flowname + "停止成功";

            // The state changes after the reply message is filled. flowstate is then read back
            // through a lookup by flow name.
            flow.State = EFlowState.fstQuitting;
            CommInfo.mRecvInfo3102.flowstate = app.DataContainer_Flow.GetByName(cmd.flowname).State;
        }
    }
}
