/*
 * Pauses or resumes a flow in the local simulator. run turns opflag into a pause (1) or recovery
 * (0) FlowCmd and resolves the app and flow by id to fill in their names. It then rejects requests
 * that the flow's state rules out, replaces the queued command for the flow in
 * SimulateCtl.MLocalCmdManager with the new one, and reports the resulting state in
 * CommInfo.mRecvInfo3103.
 */
using CIRPub;
using CIRData;

namespace CIRComm
{
    public class LocalDeal3103 : ILocalDeal
    {
        public void run()
        {
           FlowCmd cmd = new FlowCmd();
            cmd.appid = CommInfo.mSendInfo3103.appid;
            cmd.flowid = CommInfo.mSendInfo3103.flowid;
            if (CommInfo.mSendInfo3103.opflag == 1)
            {
                cmd.cmd = EFlowCtlCmd.pause;
            }
            else if (CommInfo.mSendInfo3103.opflag == 0)
            {
                cmd.cmd = EFlowCtlCmd.recovery;
            }
            CIRData.CData_App app = LocalDealGlobal.CIRData.DataContainer_App.GetByID(cmd.appid);

            if (app == null)
            {
                CommInfo.mRecvInfo3103.retmsg = "处理命令出错";
                CommInfo.mRecvInfo3103.XYM = ERetCode.failed;
                return;
            }        
            cmd.appname = app.AppName;
            CIRData.CData_Flow flow = app.DataContainer_Flow.GetByID(cmd.flowid);

            if (flow == null)
            {
                CommInfo.mRecvInfo3103.retmsg = "处理命令出错";
                CommInfo.mRecvInfo3103.XYM = ERetCode.failed;
                return;
            }
            cmd.flowname = flow.FlowName;

            // Recovery is allowed only from fstPause; e.g. a running flow asked to resume fails
            // here, and nothing is queued.
            if (CommInfo.mSendInfo3103.opflag == 0 && flow.State != EFlowState.fstPause)
            {
                CommInfo.mRecvInfo3103.XYM = ERetCode.failed;
                CommInfo.mRecvInfo3103.retmsg = "流程" + cmd.flowname + "不处于暂停状态，无法执行恢复操作";
                return;
            }
            // A pause is refused for a paused, quitting, quit or locked flow only when mFlow
            // already holds an entry with the same app and flow id; without such an entry the
            // pause is queued whatever the state.
            for (int i = 0; i < LocalDealGlobal.SimulateCtl.MLocalCmdManager.mFlow.Count; i++)
            {
                if (cmd.appid == LocalDealGlobal.SimulateCtl.MLocalCmdManager.mFlow[i].appid && 
                    cmd.flowid == LocalDealGlobal.SimulateCtl.MLocalCmdManager.mFlow[i].flowid &&
                    CommInfo.mSendInfo3103.opflag == 1)
                {
                    if (flow.State == EFlowState.fstPause)
                    {
                        CommInfo.mRecvInfo3103.XYM = ERetCode.failed;
                        CommInfo.mRecvInfo3103.retmsg = "流程" + cmd.flowname + "已经暂停";
                        return;
                    }
                    else if (flow.State == EFlowState.fstQuitting)
                    {
                        CommInfo.mRecvInfo3103.XYM = ERetCode.failed;
                        CommInfo.mRecvInfo3103.retmsg = "流程" + cmd.flowname + "正在停止";
                        return;
                    }
                    else if (flow.State == EFlowState.fstQuit)
                    {
                        CommInfo.mRecvInfo3103.XYM = ERetCode.failed;
                        CommInfo.mRecvInfo3103.retmsg = "流程" + cmd.flowname + "已经停止";
                        return;
                    }
                    else if (flow.State == EFlowState.fstLock)
                    {
                        CommInfo.mRecvInfo3103.XYM = ERetCode.failed;
                        CommInfo.mRecvInfo3103.retmsg = "流程" + cmd.flowname + "已经锁定";
                        return;
                    }
                }
            }

            // The existing command for cmd is removed through DeleteByCmd before the new one is
            // added.
            LocalDealGlobal.SimulateCtl.MLocalCmdManager.DeleteByCmd(cmd);

            



            LocalDealGlobal.SimulateCtl.MLocalCmdManager.Add(cmd);

            CommInfo.mRecvInfo3103.XYM = ERetCode.success;
            // A pause takes effect at once; a resumed flow runs again when the simulator takes the
            // command.
            if (cmd.cmd == EFlowCtlCmd.pause)
            {
                CommInfo.mRecvInfo3103.retmsg = "流程" + cmd.flowname + "暂停成功";
                app.DataContainer_Flow.GetByName(cmd.flowname).State = EFlowState.fstPause;
            }
            else
            {
                CommInfo.mRecvInfo3103.retmsg = "流程" + cmd.flowname + "恢复成功";
            }

            // For a recovery this still reports fstPause, since run changes the state only for a
            // pause.
            CommInfo.mRecvInfo3103.flowstate = app.DataContainer_Flow.GetByName(cmd.flowname).State;

        }
    }
}
