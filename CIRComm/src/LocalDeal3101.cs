/*
 * Handles a flow start request locally. It builds a start FlowCmd from CommInfo.mSendInfo3101 and
 * resolves the app and flow in LocalDealGlobal.CIRData. It refuses the start when a command for
 * the same flow is already listed and the flow state forbids it. Otherwise it records the command
 * in the simulated command manager and marks the flow running. Every outcome is reported through
 * XYM and retmsg of CommInfo.mRecvInfo3101.
 */
namespace CIRComm
{
    public class LocalDeal3101:ILocalDeal
    {
        #region ILocalDeal 成员
        public void run()
        {

            //调度处理命令
            FlowCmd flowcmd = new FlowCmd();
            flowcmd.appid = CommInfo.mSendInfo3101.appid;
            flowcmd.flowid = CommInfo.mSendInfo3101.flowid;
            flowcmd.cmd = EFlowCtlCmd.start;

            //获取应用信息
            CIRData.CData_App appdata = LocalDealGlobal.CIRData.DataContainer_App.GetByID(flowcmd.appid);
            // A missing app and a missing flow fail with the same generic message, so the reply
            // does not say which lookup failed.
            if (appdata == null)
            {
                CommInfo.mRecvInfo3101.retmsg = "处理命令出错";
                CommInfo.mRecvInfo3101.XYM = ERetCode.failed; return;
            }

            flowcmd.appname = appdata.AppName;

            CIRData.CData_Flow flowdata = appdata.DataContainer_Flow.GetByID(flowcmd.flowid);
            if (flowdata == null)
            {
                CommInfo.mRecvInfo3101.retmsg = "处理命令出错";
                CommInfo.mRecvInfo3101.XYM = ERetCode.failed; return;
            }

            flowcmd.flowname = flowdata.FlowName;
            //校验是否已经运行
            for (int i = 0; i < LocalDealGlobal.SimulateCtl.MLocalCmdManager.mFlow.Count; i++)
            {
                // The state checks run only when mFlow holds an entry with the same appid and
                // flowid. With no such entry, the flow starts whatever its State is.
                if (flowcmd.appid == LocalDealGlobal.SimulateCtl.MLocalCmdManager.mFlow[i].appid
                    && flowcmd.flowid == LocalDealGlobal.SimulateCtl.MLocalCmdManager.mFlow[i].flowid)
                {
                    //锁定
                    if (flowdata.State == CIRData.EFlowState.fstLock)
                    {
                        CommInfo.mRecvInfo3101.XYM = ERetCode.failed;
                        CommInfo.mRecvInfo3101.retmsg = "流程" + flowcmd.flowname + "已经锁定,请解锁";
                        return;
                    }
                    //挂起
                    if (flowdata.State == CIRData.EFlowState.fstPause)
                    {
                        CommInfo.mRecvInfo3101.XYM = ERetCode.failed;
                        CommInfo.mRecvInfo3101.retmsg = "流程" + flowcmd.flowname + "已经暂停，请恢复";
                        return;
                    }
                    //运行
                    if (flowdata.State != CIRData.EFlowState.fstInit
                        && flowdata.State != CIRData.EFlowState.fstQuit
                        && flowdata.State != CIRData.EFlowState.fstIdle)
                    {
                        // Reached for any state other than fstInit, fstQuit and fstIdle, such as
                        // fstRunning. Those three states fall through and allow the start to
                        // proceed.
                        CommInfo.mRecvInfo3101.XYM = ERetCode.failed;
                        CommInfo.mRecvInfo3101.retmsg = "流程" + flowcmd.flowname + "已经启动";
                        return;
                    }
                }
            }
            // The command manager is updated before the flow state changes. So mFlow already lists
            // the command when State becomes fstRunning and the reply reports it.
            LocalDealGlobal.SimulateCtl.MLocalCmdManager.DeleteByCmd(flowcmd);
            LocalDealGlobal.SimulateCtl.MLocalCmdManager.Add(flowcmd);
            CommInfo.mRecvInfo3101.XYM = ERetCode.success;
            CommInfo.mRecvInfo3101.retmsg = "流程" + flowcmd.flowname + "启动成功";

            //设置流程运行
            flowdata.State = CIRData.EFlowState.fstRunning;
            CommInfo.mRecvInfo3101.flowstate = CIRData.EFlowState.fstRunning;
        }
        #endregion
    }
}
