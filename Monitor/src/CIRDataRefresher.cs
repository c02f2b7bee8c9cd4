/*
 * Polls the server every five seconds and copies flow and job run states into the shared data
 * objects. A DispatcherTimer tick starts a static BackgroundWorker, unless a pass is already
 * running. MainDeal asks each server node for its state text, walks the flows and jobs in it, and
 * reports each update with a progress code. ProgressChanged then applies each update to the
 * matching CData_Flow or CData_Job. RunWorkerAsync is called from the tick on the UI thread, so
 * ProgressChanged runs on that thread and the bound data objects are only changed there. A flow or
 * job with no matching data object ends the pass, stops the timer and offers to close the main
 * window.
 */
using System;
using System.Collections.Generic;
using System.Windows.Threading;
using System.ComponentModel;
using System.Windows;
using WPF.MDI;
using CIRData;
using CIRComm;
using CIRPub;
using CIRResources;
using System.Threading;
using WELVEMEX;

namespace Monitor
{
    public class CIRDataRefresher : IDisposable
    {
        /// <summary>
        /// Guard flag for the tick handler, switched with Interlocked.Exchange: 0 when idle, 1
        /// while a tick is deciding whether to start the worker.
        /// </summary>
        static int inTimer = 0;
        private DispatcherTimer mTimer;
        /// <summary>
        /// Static, so one worker is shared by every instance; each constructor adds its own DoWork
        /// and ProgressChanged handlers to it.
        /// </summary>
        static BackgroundWorker mBackgroundWorker = new BackgroundWorker();


        /// <summary>
        /// Copies the login settings into SocketCommTick on the Tick channel, then starts the
        /// timer. The first tick comes five seconds later on this same thread, so the worker
        /// handlers are attached before any pass can start.
        /// </summary>
        public CIRDataRefresher()
        {
            SocketCommTick.IP = Global.LoginIP;
            SocketCommTick.Port = Global.LoginPort;
            SocketCommTick.Username = Global.LoginUser;
            SocketCommTick.Password = Global.LoginPassword;
            SocketCommTick.Channel = EConnChannel.Tick;

            mTimer = new DispatcherTimer();
            mTimer.Interval = new TimeSpan(0, 0, 5);
            mTimer.Tick += new EventHandler(mTimer_Tick);
            mTimer.Start();

            mBackgroundWorker.WorkerSupportsCancellation = true;
            mBackgroundWorker.WorkerReportsProgress = true;
            mBackgroundWorker.DoWork += new DoWorkEventHandler(mBackgroundWorker_DoWork);
            mBackgroundWorker.ProgressChanged += new ProgressChangedEventHandler(mBackgroundWorker_ProgressChanged);
        }

        /// <summary>
        /// Applies the updates that MainDeal reports, keyed by progress code: 1 sets a flow state,
        /// 2 copies a job snapshot, and 98 or 99 means an unknown flow or job id. Code 100 matches
        /// no branch and is ignored.
        /// </summary>
        private void mBackgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.ProgressPercentage == 1)
            {
                CIRDataRefresherFlow args = e.UserState as CIRDataRefresherFlow;
                args.MFlow.State = args.MEFlowState;
            }
            else if (e.ProgressPercentage == 2)
            {
                CIRDataRefresherJob args = e.UserState as CIRDataRefresherJob;
                // Every field of the snapshot is copied, including those MainDeal could not parse;
                // those keep their defaults of 0 or DateTime.MinValue.
                args.MJob.RunState = args.MEJobRunState;
                args.MJob.StartTime = args.MStartTime;
                args.MJob.EndTime = args.MEndTime;
                args.MJob.AvgCostTime = args.MAvgCost;
                args.MJob.LastCostTime = args.MLastCost;
                args.MJob.CurrCostTime = args.MCurrCost;
                args.MJob.RunResult = args.Revalue;
                args.MJob.ReNum = args.ReNum;
                args.MJob.IsPeriodEnb = args.IsPeriodEnable;
                args.MJob.IsPause = args.IsPause;
                args.MJob.IsEnable = args.IsEnable;
            }
            else if (e.ProgressPercentage == 98)
            {
                // Stops the timer first, so no new pass starts while the dialog is open. Answering
                // Yes to "flow {0} data abnormal, restart suggested" closes the main form.
                Dispose();
                if (CIRMessageBox.ShowConfirm(string.Format("流程{0}数据异常,建议重新启动系统", e.UserState))
                    == MessageBoxResult.Yes)
                {
                    Global.MainForm.Close();
                }
            }
            else if (e.ProgressPercentage == 99)
            {
                // Same handling as code 98, but UserState holds the unknown job id.
                Dispose();
                if (CIRMessageBox.ShowConfirm(string.Format("任务{0}数据异常,建议重新启动系统", e.UserState))
                    == MessageBoxResult.Yes)
                {
                    Global.MainForm.Close();
                }
            }
        }

        private void mBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on a thread-pool thread, so it may only report progress and must not touch the
            // UI.
            MainDeal();
        }

        private void mTimer_Tick(object sender, EventArgs e)
        {
            RefreshDataFromAdapter(new object());
        }

        void RefreshDataFromAdapter(Object stateInfo)
        {
            // Only the caller that swaps 0 to 1 goes on to start the worker.
            if (System.Threading.Interlocked.Exchange(ref inTimer, 1) == 0)
            {
                // If the previous pass is still running, this tick is skipped rather than queued.
                if (!mBackgroundWorker.IsBusy)
                {
                    mBackgroundWorker.RunWorkerAsync();
                }
            }
            // The flag is cleared on every tick, whether or not this call set it.
            System.Threading.Interlocked.Exchange(ref inTimer, 0);
        }


        /// <summary>
        /// 执行刷新动作
        /// </summary>
        static void MainDeal()
        {
            // val and time are reused for every field parsed below. time starts at the current
            // moment and is passed by ref, so a date that fails to parse still leaves the last
            // good value in time, but that value is not assigned to the field.
            int val = 0;
            DateTime time = DateTime.Now;

            // Only nodes of type cntServer are queried; every other control node is skipped.
            foreach (CData_CtlNode ctlNode in Global.CIRData.DataContainer_CtlNode.List)
            {
                if (ctlNode.CtlNodeType == ECtlNodeType.cntServer)
                {
                    // mSendInfo1202 is a shared static request, so it is cleared before the server
                    // id is set.
                    CommInfo.mSendInfo1202.clear();
                    CommInfo.mSendInfo1202.svrid = ctlNode.CtlID;
                    CIRAdapters.MAdapter1202.RunTick();
                    // Servers that answer with anything other than success are skipped without a
                    // report.
                    if (CommInfo.mRecvInfo1202.XYM == ERetCode.success)
                    {
                        string info = CommInfo.mRecvInfo1202.flowstateinfo;
                        CData_Flow df = null;
                        // Flow entries are fetched by 1-based index until base_GetValue returns
                        // null.
                        for (int i1 = 1; ; i1++)
                        {
                            string info1 = PubBase.base_GetValue(info, "0B57E56505C1", i1);
                            if (info1 == null)
                            {
                                break;
                            }
                            // The first part of an entry is a '|'-separated record: app id, flow
                            // id and a numeric flow state.
                            string info2 = PubBase.base_GetValue(info1, "0B57E56505C2", 1);
                            string appid = PubBase.base_GetValue(info2, '|', 1);
                            string flowid = PubBase.base_GetValue(info2, '|', 2);
                            string flowruninfo = PubBase.base_GetValue(info2, '|', 3);

                            df = Global.CIRData.GetDataObject_Flow(appid, flowid);
                            // An unknown flow ends the whole pass at once, including any later
                            // servers, so code 100 is not reported.
                            if (df == null)
                            {
                                mBackgroundWorker.ReportProgress(98, flowid);               //通知主窗体刷新
                                return;
                            }

                            CIRDataRefresherFlow arg1 = new CIRDataRefresherFlow();
                            arg1.MFlow = df;
                            arg1.MEFlowState = (EFlowState)int.Parse(flowruninfo);

                            mBackgroundWorker.ReportProgress(1, arg1);                  //用户状态由主窗体负责传递

                            // The second part holds the job records. If it is missing, the break
                            // leaves the flow loop, so the remaining flows of this server are not
                            // read.
                            string heap = PubBase.base_GetValue(info1, "0B57E56505C2", 2);
                            if (heap == null)
                            {
                                break;
                            }

                            CData_Job dj = null;
                            for (int i2 = 1; ; i2++)
                            {
                                // Job records are fetched by 1-based index, the same way as flows.
                                string info3 = PubBase.base_GetValue(heap, "0B57E56505C3", i2);
                                if (info3 == null)
                                {
                                    break;
                                }
                                // Fields 1 and 2 of a job record are the module id and the job id;
                                // together with appid and flowid they locate the CData_Job.
                                string modulid = PubBase.base_GetValue(info3, '|', 1);
                                string jobid = PubBase.base_GetValue(info3, '|', 2);

                                dj = Global.CIRData.GetDataObject_Job(appid, flowid, modulid, jobid);
                                if (dj == null)
                                {
                                    // As with flows, an unknown job id ends the pass with code 99.
                                    mBackgroundWorker.ReportProgress(99, jobid);        //通知主窗体刷新
                                    return;
                                }

                                CIRDataRefresherJob arg = new CIRDataRefresherJob();
                                arg.MJob = dj;

                                string val1 = PubBase.base_GetValue(info3, '|', 3);        //runinfo
                                arg.MEJobRunState = (EJobRunState)int.Parse(val1);

                                #region 获取新值项目RunInfo

                                // Fields 4 to 10 are parsed only when valid. A failed parse leaves
                                // that property at 0 or DateTime.MinValue, and ProgressChanged
                                // still writes it to the job. For example, "abc" in field 7 leaves
                                // MLastCost at 0.
                                if (int.TryParse(PubBase.base_GetValue(info3, '|', 4), out val))
                                {
                                    arg.Revalue = val;
                                }

                                // Fields 5 and 6 hold the start and end times, read through
                                // base_GetSvrDateTime.
                                if (PubBase.base_GetSvrDateTime(PubBase.base_GetValue(info3, '|', 5), ref time))
                                {
                                    arg.MStartTime = time;
                                }

                                if (PubBase.base_GetSvrDateTime(PubBase.base_GetValue(info3, '|', 6), ref time))
                                {
                                    arg.MEndTime = time;
                                }

                                if (int.TryParse(PubBase.base_GetValue(info3, '|', 7), out val))
                                {
                                    arg.MLastCost = val;
                                }

                                if (int.TryParse(PubBase.base_GetValue(info3, '|', 8), out val))
                                {
                                    arg.MAvgCost = val;
                                }

                                if (int.TryParse(PubBase.base_GetValue(info3, '|', 9), out val))
                                {
                                    arg.MCurrCost = val;
                                }

                                if (int.TryParse(PubBase.base_GetValue(info3, '|', 10), out val))
                                {
                                    arg.ReNum = val;
                                }

                                #endregion

                                #region 获取新值的项目IsRun

                                // Only the exact text "1" gives true; "0", any other text or a
                                // missing field gives false.
                                arg.IsEnable = PubBase.base_GetValue(info3, '|', 11) == "1";
                                arg.IsPause = PubBase.base_GetValue(info3, '|', 12) == "1";
                                arg.IsPeriodEnable = PubBase.base_GetValue(info3, '|', 13) == "1";

                                #endregion

                                // A new CIRDataRefresherJob is built for each record, so the UI
                                // thread never sees a payload that this loop changes later.
                                mBackgroundWorker.ReportProgress(2, arg);               //通知主窗体刷新

                            }//for (int i2 = 1; ; i2++)

                        }//for (int i1 = 1; ; i1++)

                    }

                }

            }

            // Reached only when no unknown flow or job was met.
            mBackgroundWorker.ReportProgress(100);                              //通知主窗体刷新
        }

        /// <summary>
        /// Only stops the timer. The static worker is left as it is, and a pass already running
        /// still completes and reports.
        /// </summary>
        public void Dispose()
        {
            if (this.mTimer != null)
            {
                mTimer.Stop();
            }
        }

        #region Innner Class

        /// <summary>
        /// Payload for progress code 1: the flow to update and the state to give it.
        /// </summary>
        public class CIRDataRefresherFlow
        {
            private CData_Flow mFlow;
            private EFlowState mEFlowState;

            public CData_Flow MFlow
            {
                get { return mFlow; }
                set { mFlow = value; }
            }

            public EFlowState MEFlowState
            {
                get { return mEFlowState; }
                set { mEFlowState = value; }
            }
        }


        /// <summary>
        /// Payload for progress code 2: a full snapshot of one job's run data, copied field by
        /// field in ProgressChanged.
        /// </summary>
        public class CIRDataRefresherJob
        {
            private CData_Job mJob;
            private EJobRunState mEJobRunState;
            private DateTime mStartTime;
            private DateTime mEndTime;
            private int mLastCost;
            private int mAvgCost;
            private int mCurrCost;
            private int revalue;


            public CData_Job MJob
            {
                get { return mJob; }
                set { mJob = value; }
            }

            public EJobRunState MEJobRunState
            {
                get { return mEJobRunState; }
                set { mEJobRunState = value; }
            }

            public DateTime MStartTime
            {
                get { return mStartTime; }
                set { mStartTime = value; }
            }

            public DateTime MEndTime
            {
                get { return mEndTime; }
                set { mEndTime = value; }
            }

            public int MLastCost
            {
                get { return mLastCost; }
                set { mLastCost = value; }
            }

            public int MAvgCost
            {
                get { return mAvgCost; }
                set { mAvgCost = value; }
            }

            public int MCurrCost
            {
                get { return mCurrCost; }
                set { mCurrCost = value; }
            }

            public int Revalue
            {
                get { return revalue; }
                set { revalue = value; }
            }

            public int OkNum { get; set; }
            public int ReNum { get; set; }

            public bool IsEnable { get; set; }
            public bool IsPause { get; set; }
            public bool IsPeriodEnable { get; set; }

        }
        #endregion
    }
}
