/*
 * Simulates flow execution in memory. The constructor starts a timer that calls SimulateDispatch
 * every 3 s after a 5 s delay. InitSimulateData loads the control config, then each app's flows
 * and module files, compiles them, and in Simulate mode resets all states. Each tick moves queued
 * commands from mLocalCmd.List into mLocalCmd.mFlow, and each active command drives its flow
 * through start, stop, pause, recovery, reset or day rollover. Jobs are faked: a job dispatches
 * once its parents have succeeded, and counts as successful after more than 20 s of running.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CIRData;
using CIRPub;

namespace CIRComm
{
    /// <summary>
    /// 模拟数据
    /// </summary>
    public class SimulateDataCtl
    {
        /// <summary>
        /// System.Threading.Timer runs the callback on a thread-pool thread. A tick can start while
        /// the previous one is still running if a tick takes longer than 3 s.
        /// </summary>
        private System.Threading.Timer SimuTimer;
        /// <summary>
        /// Exposes the same command store that SimulateDispatch drains and updates on every tick.
        /// </summary>
        public LocalDealCmd MLocalCmdManager { get { return mLocalCmd; } }
        private LocalDealCmd mLocalCmd = new LocalDealCmd();
        /// <summary>
        /// Used for parsing, compiling and state resets. The command handlers look up flows through
        /// LocalDealGlobal.CIRData instead.
        /// </summary>
        private CIRData.CIRData mCIRData;
        /// <param name="cirdata"></param>
        public SimulateDataCtl(CIRData.CIRData cirdata)
        {
            mCIRData = cirdata;
            // With a due time of 5000 ms and a period of 3000 ms, the first tick comes 5 s after
            // construction and then every 3 s. The timer starts here, before InitSimulateData has
            // loaded anything, so early commands for unknown flows simply return.
            SimuTimer = new System.Threading.Timer(new System.Threading.TimerCallback(SimulateDispatch), this, 5000, 3000);
        }
        public void InitSimulateData()
        {
            // A missing control config (null) is replaced by an empty root element and written
            // back. Both system-type branches do exactly the same thing.
            string ctlxml = LocalIOControl.ReadCtlConf();
            if (ctlxml == null)
            {
                if (LocalDealGlobal.MCIRSysType == CIRSysType.ClientServer)
                {
                    ctlxml = "<taskctl-cir></taskctl-cir>";
                    LocalIOControl.SaveCtlConf(ctlxml);
                }
                else
                {
                    ctlxml = "<taskctl-cir></taskctl-cir>";
                    LocalIOControl.SaveCtlConf(ctlxml);
                }

            }
            //读取服务器配置信息
            LocalDealGlobal.CIRData.ParCTLConfig.ConvertFromXML(ctlxml);

            // For each app, the flow list comes back as one '|'-separated string of flow IDs.
            // Empty entries are skipped, and every other entry must parse as an int. For "3|5|",
            // flows 3 and 5 are read.
            for (int i = 0; i < LocalDealGlobal.CIRData.DataContainer_App.List.Count; i++)
            {
                CData_App app = LocalDealGlobal.CIRData.DataContainer_App.List[i];
                //查询流程信息
                string conffile = LocalIOControl.GetFlowNameList(app.AppName);
                List<string> namelist = conffile.Split('|').ToList();
                CData_Flow flow = null;
                for (int j = 0; j < namelist.Count; j++)
                {
                    if (!string.IsNullOrEmpty(namelist[j]))
                    {
                        //读取流程的内容
                        string strcontent = LocalIOControl.ReadFlowConf(app.AppName, int.Parse(namelist[j]));
                        // A flow that fails to parse (null) is skipped. A parsed flow is added to
                        // the app before its modules are filled.
                        flow = mCIRData.ParFlowFile.ConvertFromXML(strcontent);
                        if (flow != null)
                        {
                            app.DataContainer_Flow.Add(flow);
                            //读取模块信息
                            for (int k = 0; k < flow.DataContainer_Modul.List.Count; k++)
                            {
                                // Module names come from the flow XML. Each module's code is read
                                // from its own file by that name and compiled into a tree, and
                                // only then is the flow itself compiled.
                                string xmlstr = LocalIOControl.ReadModule(app.AppName, flow.FlowID, flow.DataContainer_Modul.List[k].ModulName);
                                flow.DataContainer_Modul.List[k].XMLString = xmlstr;
                                mCIRData.CIRCompile.CompileModulCodeToTree(flow.DataContainer_Modul.List[k]);
                            }
                            mCIRData.CIRCompile.CompileFlow(flow);
                        }
                    }
                }
            }
            // States are reset only after every app's flows have been loaded, so the Simulate
            // reset covers all of them.
            InitSimulateDataState(LocalDealGlobal.MCIRSysType);
        }
        /// <param name="mCIRSysType"></param>
        private void InitSimulateDataState(CIRSysType mCIRSysType)
        {
            // Only Simulate mode resets every flow and job to fstIdle and jrsINIT. ClientServer
            // keeps the states as they are.
            if (mCIRSysType == CIRSysType.Simulate)
            {
                List<CData_Flow> tmpFlowList = mCIRData.GetAllCData_Flow();
                foreach (CData_Flow mFlow in tmpFlowList)
                {
                    mFlow.State = EFlowState.fstIdle;
                }
                List<CData_Job> tmpJobList = mCIRData.GetAllCData_Job();
                foreach (CData_Job mJob in tmpJobList)
                {
                    mJob.RunState = EJobRunState.jrsINIT;
                }
            }
            else if (mCIRSysType == CIRSysType.ClientServer)
            {
                return;
            }
        }
        /// <param name="obj"></param>
        private void SimulateDispatch(object obj)
        {
            try
            {
                // Each queued command is stamped fstBeginning, given the current time as
                // starttime, added to mFlow and deleted from the queue. Stop, pause and recovery
                // later measure their delays from that starttime.
                for (int i = 0; i < mLocalCmd.List.Count; i++)
                {
                    FlowCmd mFlovCmd = mLocalCmd.List[i];
                    mFlovCmd.state = EFlowState.fstBeginning;
                    mFlovCmd.starttime = System.DateTime.Now;
                    mLocalCmd.mFlow.Add(mFlovCmd);
                    mLocalCmd.Delete(mFlovCmd);
                }
                // Every active command is re-examined on each tick. A command whose state already
                // matches its goal, such as stop at fstQuit, fits no branch and is left as is.
                for (int i = 0; i < mLocalCmd.mFlow.Count; i++)
                {
                    FlowCmd tmpCmd = mLocalCmd.mFlow[i];
                    // A start command already at fstEnd is routed to the day rollover instead of
                    // being run again.
                    if (tmpCmd.cmd == EFlowCtlCmd.start && tmpCmd.state != EFlowState.fstEnd)
                    {
                        StartFlow(tmpCmd);
                    }
                    else if (tmpCmd.cmd == EFlowCtlCmd.start && tmpCmd.state == EFlowState.fstEnd)
                    {
                        PassDayFlow(tmpCmd);
                    }
                    else if (tmpCmd.cmd == EFlowCtlCmd.stop && tmpCmd.state != EFlowState.fstQuit)
                    {
                        StopFlow(tmpCmd);
                    }
                    else if (tmpCmd.cmd == EFlowCtlCmd.pause && tmpCmd.state != EFlowState.fstPause)
                    {
                        PauseFlow(tmpCmd);
                    }
                    else if (tmpCmd.cmd == EFlowCtlCmd.recovery && tmpCmd.state != EFlowState.fstEnd)
                    {
                        RecoveryFlow(tmpCmd);
                    }
                    else if (tmpCmd.cmd == EFlowCtlCmd.reset && tmpCmd.state != EFlowState.fstEnd)
                    {
                        ResetFlow(tmpCmd);
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception is logged and the rest of that tick is abandoned. The timer keeps
                // firing afterwards.
                LocalIOControl.Log("运行异常"+ex.ToString());
            }
        }
        /// <param name="job"></param>
        private void DealOneJob(CData_Job job)
        {
            // A jrsINIT job may dispatch, and a jrsRUNNING non-include job may complete. Jobs in
            // other states are left alone.
            if (job.RunState == EJobRunState.jrsINIT)
            {
                bool candispatch = true;
                if (!String.IsNullOrEmpty(job.GXLean))
                {
                    // GXLean holds comma-separated parent job IDs; empty items are skipped. The
                    // job dispatches only when every listed parent is jrsSUCCESS.
                    string[] parentjobid = job.GXLean.Split(',');
                    // For "3,,7", the empty middle item is skipped and parents 3 and 7 are
                    // checked. The first parent that is not jrsSUCCESS ends the check.
                    for (int k = 0; k < parentjobid.Length; k++)
                    {
                        if (!String.IsNullOrEmpty( parentjobid[k]))
                        {
                            // int.Parse throws on a non-numeric entry. That exception ends the
                            // tick in SimulateDispatch's catch.
                            int perid = int.Parse(parentjobid[k]);
                            //先看任务的父任务是否已经运行成功了
                            if (job.Parent.GetByID(perid).RunState != EJobRunState.jrsSUCCESS)
                            {
                                candispatch = false;
                                break;
                            }
                        }
                    }
                }
                if (candispatch)//如果可以调度
                {
                    //将任务加入到运行队列
                    job.RunState = EJobRunState.jrsRUNNING;
                    // StartTime set here is what the 20 s completion test below measures from.
                    job.StartTime = System.DateTime.Now;
                    LocalIOControl.Log("流程: " + job.FlowName + " 模块: [" + job.ModulName + "] JOB: [" + job.Name + "] 开始运行");
                }
            }
            else if (job.RunState == EJobRunState.jrsRUNNING && job.TypeName != "include")
            {
                //保留位置 检柜是否已经超时
                TimeSpan time = System.DateTime.Now - job.StartTime;
                //运行超过20秒即视为运行成功
                if (time.TotalSeconds > 20)
                {
                    // A job dispatched at time t completes on the first tick after t + 20 s. Jobs
                    // of type include stay jrsRUNNING in this method.
                    job.RunState = EJobRunState.jrsSUCCESS;
                    job.EndTime = System.DateTime.Now;
                    LocalIOControl.Log("流程: " + job.FlowName + " 模块: [" + job.ModulName + "] JOB: [" + job.Name + "] 运行成功 启动时间为: " + job.StartTime.ToString() + " 结束时间为: " + job.EndTime.ToString());

                }
            }
        }
        /// <param name="modul"></param>
        private void DealModul(CData_Modul modul)
        {
            // lastjob stays null for a module without a LastModul, and such a module is processed
            // on every tick.
            CData_Job lastjob = null;
            if (modul.LastModul != null)
            {
                // The previous module's job is looked up by this module's name. The current module
                // is handled only while that job is jrsRUNNING.
                lastjob = modul.LastModul.DataContainer_Job.GetByName(modul.ModulName);
                //如果上一个模块中对应的任务不在运行中 那么当前模块不处理
                if (lastjob.RunState != EJobRunState.jrsRUNNING)
                {
                    return;
                }
            }
            // Only jobs not yet successful are advanced. bsuccess stays true only if every job was
            // already jrsSUCCESS when checked, so the linked job in the previous module completes
            // one tick after the last job here succeeds.
            List<CData_Job> joblist = modul.DataContainer_Job.ToListNode();
            bool bsuccess = true;
            for (int j = 0; j < joblist.Count; j++)
            {
                if (joblist[j].RunState != EJobRunState.jrsSUCCESS)
                {
                    bsuccess = false;
                    DealOneJob(joblist[j]);
                }
            }
            //如果上一个模块存在 且job全部运行成功 则改上一个模块
            if (bsuccess && lastjob != null)
            {
                // Once lastjob is jrsSUCCESS, the early return above fires on every later tick, so
                // this module is no longer processed.
                lastjob.RunState = EJobRunState.jrsSUCCESS;
                lastjob.EndTime = System.DateTime.Now;
            }
        }
        /// <param name="FCMD"></param>
        private void StartFlow(FlowCmd FCMD)
        {
            // Commands name a flow by app name and flow name. If no such flow exists, the command
            // does nothing on each tick.
            CData_Flow flow = LocalDealGlobal.CIRData.GetDataObject_Flow(FCMD.appname, FCMD.flowname);
            if (flow == null)
            {
                return;
            }
            // fstEndding, fstPause and fstQuitting freeze the flow: no job advances while the flow
            // is in one of them.
            if (flow.State == EFlowState.fstEndding || flow.State == EFlowState.fstPause || flow.State == EFlowState.fstQuitting)
            {
                return;
            }
            // Every module is passed in list order on each tick. DealModul itself decides whether
            // a module with a previous module may proceed.
            for (int i = 0; i < flow.DataContainer_Modul.List.Count; i++)
            {
                DealModul(flow.DataContainer_Modul.List[i]);
            }//处理任务

            // The flow is fstRunning once the first job under the root has left jrsINIT, and it
            // reaches fstEnd when the last child job succeeds.
            CTreeListNode<CData_Job> rootjob = flow.StartModul.DataContainer_Job.RootNode();
            if (rootjob == null)
            {
                return;
            }
            CTreeListNode<CData_Job> firstjob = flow.StartModul.DataContainer_Job.FirstChildNode(rootjob);
            CTreeListNode<CData_Job> tailjob = flow.StartModul.DataContainer_Job.TailChildNode(rootjob);
            if (firstjob.Data.RunState != EJobRunState.jrsINIT)
            {
                flow.State = EFlowState.fstRunning;
            }
            if (tailjob.Data.RunState == EJobRunState.jrsSUCCESS)
            {
                flow.State = EFlowState.fstEnd;
                LocalIOControl.Log("===================流程： " + flow.FlowName + "运行结束=====================");
                FCMD.state = EFlowState.fstEnd;
                FCMD.endtime = System.DateTime.Now;
                // The command is marked fstEnd with an end time. From the next tick it goes to
                // PassDayFlow, which waits 20 s from this endtime.
                mLocalCmd.Update(FCMD);
            }
        }
        /// <param name="FCMD"></param>
        private void StopFlow(FlowCmd FCMD)
        {
            CData_Flow flow = LocalDealGlobal.CIRData.GetDataObject_Flow(FCMD.appname, FCMD.flowname);
            if (flow == null)
            {
                return;
            }
            // The log line is written once, on the first tick that finds the flow not yet
            // fstQuitting. fstQuitting also makes StartFlow return early.
            if (flow.State != EFlowState.fstQuitting)
            {
                flow.State = EFlowState.fstQuitting;
                LocalIOControl.Log("流程: " + flow.FlowName + " 正在停止..............");
            }
            //如果命令被处理已经超时的话 那么把相应的流程设置为stop 并把操作命令的结果返回
            if ((System.DateTime.Now - FCMD.starttime).TotalSeconds > 10)
            {
                // The stop completes only after more than 10 s from the command's starttime. With
                // 3 s ticks that is about four ticks after the command was moved into mFlow.
                FCMD.state = EFlowState.fstQuit;
                FCMD.endtime = System.DateTime.Now;
                mLocalCmd.Update(FCMD);

                flow.State = EFlowState.fstQuit;
                LocalIOControl.Log("流程: " + flow.FlowName + " 停止成功");
                //清空其他相关的命令
                FlowCmd cmd = new FlowCmd();
                cmd.appname = FCMD.appname;
                cmd.flowname = FCMD.flowname;
                cmd.cmd = EFlowCtlCmd.start;
                mLocalCmd.DeleteByCmd(cmd);
                cmd.cmd = EFlowCtlCmd.pause;
                mLocalCmd.DeleteByCmd(cmd);
                cmd.cmd = EFlowCtlCmd.recovery;
                mLocalCmd.DeleteByCmd(cmd);
                cmd.cmd = EFlowCtlCmd.reset;
                mLocalCmd.DeleteByCmd(cmd);
            }
        }
        /// <param name="FCMD"></param>
        private void PauseFlow(FlowCmd FCMD)
        {
            CData_Flow flow = LocalDealGlobal.CIRData.GetDataObject_Flow(FCMD.appname, FCMD.flowname);
            if (flow == null)
            {
                return;
            }
            //如果命令被处理已经超时的话 那么把相应的流程设置为pause 并把操作命令的结果返回
            if ((System.DateTime.Now - FCMD.starttime).TotalSeconds > 10)
            {
                // Pause takes effect only after 10 s. Until then, an active start command for the
                // same flow keeps advancing its jobs.
                flow.State = EFlowState.fstPause;
                LocalIOControl.Log("流程: " + flow.FlowName + " 暂停成功");
                FCMD.state = EFlowState.fstPause;
                FCMD.endtime = System.DateTime.Now;
                mLocalCmd.Update(FCMD);
            }
        }
        /// <param name="FCMD"></param>
        private void RecoveryFlow(FlowCmd FCMD)
        {
            CData_Flow flow = LocalDealGlobal.CIRData.GetDataObject_Flow(FCMD.appname, FCMD.flowname);
            if (flow == null)
            {
                return;
            }
            // A recovered command is set to fstEnd, not fstRunning.
            if ((System.DateTime.Now - FCMD.starttime).TotalSeconds > 5)
            {
                // After 5 s the flow returns to fstRunning, which lets StartFlow advance jobs
                // again. Marking the command fstEnd keeps it from matching the recovery branch on
                // later ticks.
                flow.State = EFlowState.fstRunning;
                LocalIOControl.Log("流程: " + flow.FlowName + " 恢复成功");
                FCMD.state = EFlowState.fstEnd;
                FCMD.endtime = System.DateTime.Now;
                mLocalCmd.Update(FCMD);
            }
        }
        /// <param name="FCMD"></param>
        private void ResetFlow(FlowCmd FCMD)
        {
            CData_Flow flow = LocalDealGlobal.CIRData.GetDataObject_Flow(FCMD.appname, FCMD.flowname);
            if (flow == null)
            {
                return;
            }
            // A reset leaves the flow in fstQuit, clears every other queued command for it, and
            // marks itself fstEnd.
            ResetFlowInfo(flow);
            //清空其他相关的命令
            flow.State = EFlowState.fstQuit;
            // Unlike stop, reset acts on its first tick with no delay, and it also removes queued
            // stop commands. The fstQuit set above overrides the fstIdle set by ResetFlowInfo.
            FlowCmd flowcmd = new FlowCmd();
            flowcmd.appname = FCMD.appname;
            flowcmd.flowname = FCMD.flowname;
            flowcmd.cmd = EFlowCtlCmd.start;
            mLocalCmd.DeleteByCmd(flowcmd);
            flowcmd.cmd = EFlowCtlCmd.pause;
            mLocalCmd.DeleteByCmd(flowcmd);
            flowcmd.cmd = EFlowCtlCmd.recovery;
            mLocalCmd.DeleteByCmd(flowcmd);
            flowcmd.cmd = EFlowCtlCmd.reset;
            mLocalCmd.DeleteByCmd(flowcmd);
            flowcmd.cmd = EFlowCtlCmd.stop;
            mLocalCmd.DeleteByCmd(flowcmd);
            FCMD.endtime = System.DateTime.Now;
            FCMD.state = EFlowState.fstEnd;
            mLocalCmd.Update(FCMD);
            LocalIOControl.Log("流程: " + FCMD.flowname + " 重置成功");
        }
        /// <param name="FCMD"></param>
        private void PassDayFlow(FlowCmd FCMD)
        {
            // The rollover waits 20 s after the command's end time, then resets the jobs and puts
            // the command back to fstIdle so start runs again. flow is not null-checked.
            if ((System.DateTime.Now - FCMD.endtime).TotalSeconds > 20)
            {
                LocalIOControl.Log("流程: " + FCMD.flowname + " 翻牌成功!!! ");
                CData_Flow flow = LocalDealGlobal.CIRData.GetDataObject_Flow(FCMD.appname, FCMD.flowname);
                //清空节点的状态
                ResetFlowInfo(flow);
                // Back at fstIdle, the command matches the start branch again on the next tick,
                // with a fresh starttime. A finished flow therefore reruns about 20 s after each
                // completion.
                FCMD.state = EFlowState.fstIdle;
                FCMD.starttime = System.DateTime.Now;
                mLocalCmd.Update(FCMD);
            }
        }
        /// <param name="flow"></param>
        private void ResetFlowInfo(CData_Flow flow)
        {
            // Sets every job in every module back to jrsINIT. Modules themselves are left unchanged.
            flow.State = EFlowState.fstIdle;
            for (int j = 0; j < flow.DataContainer_Modul.List.Count; j++)
            {
                for (int k = 0; k < flow.DataContainer_Modul.List[j].DataContainer_Job.ToListNode().Count; k++)
                {
                    CData_Job jtmp = flow.DataContainer_Modul.List[j].DataContainer_Job.ToListNode()[k];
                    jtmp.RunState = EJobRunState.jrsINIT;
                }
            }
        }
    }
}
