/*
 * Builds the Monitor's model in local mode and then drives each Monitor job through its adapter.
 * MonitorLogin logs in as the Monitor and asks every server node for its work area with 1201. It
 * parses each returned flow, files it under its app and compiles its modules and the flow. Each
 * test then fills a static CommInfo send record, runs the matching CIRAdapters adapter and checks
 * the receive record. Jobs are looked up in two places: in the Monitor's model through MonitorJob,
 * and in the local state through LocalJob. The CommInfo records are static and shared between
 * tests, so some tests clear a record before running it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CIRComm;
using CIRData;
using CIRPub;
using Xunit;
using static CIR.Tests.LocalModeFixture;

namespace CIR.Tests
{
    /// <summary>
    /// Monitor's jobs in local mode, through the CIRAdapters and CIRData calls its start-up
    /// (Welcome), status refresher (CIRDataRefresher) and commands make. The Monitor's windows
    /// cannot load here, so each test makes the calls its code path makes.
    /// </summary>
    public class MonitorJobsTests
    {
        /// <summary>
        /// Record separators for PubBase.base_GetValue: C1 splits flows, C2 splits a flow's XML
        /// from its module records, C3 splits module records and C4 splits a module's name from its
        /// code.
        /// </summary>
        private const string C1 = "0B57E56505C1", C2 = "0B57E56505C2", C3 = "0B57E56505C3", C4 = "0B57E56505C4";

        /// <summary>
        /// Local login, then Welcome.Init2: 1201 (work area) for every server node, each flow parsed,
        /// added to its app, its modules' code compiled and the flow compiled. Returns the
        /// Monitor's model (Global.CIRData).
        /// </summary>
        private static CIRData.CIRData MonitorLogin()
        {
            // Every node type other than cntServer is skipped, so only server nodes contribute
            // flows.
            CIRData.CIRData global = Login(CIRSysType.Monitor);
            foreach (CData_CtlNode ctlNode in global.DataContainer_CtlNode.List)
            {
                if (ctlNode.CtlNodeType != ECtlNodeType.cntServer)
                {
                    continue;
                }
                CommInfo.mSendInfo1201.svrid = ctlNode.CtlID;
                CommInfo.mSendInfo1201.envflag = EDataEnvFlag.work;
                CIRAdapters.MAdapter1201.Run(false);
                Assert.Equal(ERetCode.success, CommInfo.mRecvInfo1201.XYM);
                // The loop has no upper bound; it stops at the first index where base_GetValue
                // returns null.
                for (int j = 1; ; j++)
                {
                    string flowInfo = PubBase.base_GetValue(CommInfo.mRecvInfo1201.flowsinfo, C1, j);
                    if (flowInfo == null)
                    {
                        break;
                    }
                    // Part 1 of each flow record is the flow's XML and part 2 holds its module
                    // records.
                    CData_Flow flow = global.ParFlowFile.ConvertFromXML(PubBase.base_GetValue(flowInfo, C2, 1));
                    // InitAppName must name an app already in the model, otherwise GetByName's
                    // result is used directly for the Add.
                    global.DataContainer_App.GetByName(flow.InitAppName).DataContainer_Flow.Add(flow);
                    CompileModules(global, flow, PubBase.base_GetValue(flowInfo, C2, 2));
                }
            }
            return global;
        }

        /// <summary>Module records (name C4 code C4 C3), compiled as Welcome and the flow reload do.</summary>
        private static void CompileModules(CIRData.CIRData global, CData_Flow flow, string modules)
        {
            // Module records are read in the same way as flows, from index 1 until the first null.
            for (int k = 1; ; k++)
            {
                string moduleInfo = PubBase.base_GetValue(modules, C3, k);
                if (moduleInfo == null)
                {
                    break;
                }
                string modulName = PubBase.base_GetValue(moduleInfo, C4, 1);
                string modulValue = PubBase.base_GetValue(moduleInfo, C4, 2);
                // A record with no name, a name that matches no module of this flow, or no code is
                // skipped without error.
                CData_Modul mod = modulName == null ? null : flow.DataContainer_Modul.GetByName(modulName);
                if (mod != null && modulValue != null)
                {
                    mod.XMLString = modulValue;
                    // Each module's code is compiled into its tree as soon as its XMLString is
                    // set.
                    global.CIRCompile.CompileModulCodeToTree(mod);
                }
            }
            // CompileFlow runs once, after every module record has been read, even when no record
            // matched a module.
            global.CIRCompile.CompileFlow(flow);
        }

        /// <summary>
        /// Finds the job in the Monitor's own model, not in the local state that LocalJob reaches,
        /// so comparisons between the two are cross-checks.
        /// </summary>
        private static CData_Job MonitorJob(CIRData.CIRData global, string modulName, string jobName)
        {
            return global.GetDataObject_Job(AppName, FlowName, modulName, jobName);
        }

        [Fact]
        public void Refresh1202ResolvesEveryFlowAndJobOfTheLoadedModelAndCarriesStates()
        {
            CIRData.CIRData global = MonitorLogin();
            // These states are set on the local side before the poll, so the 1202 reply can only
            // report them if it reads current state.
            LocalJob("main", "extract").RunState = EJobRunState.jrsRUNNING;
            LocalFlow(FlowName).State = EFlowState.fstRunning;

            // CIRDataRefresher.MainDeal: 1202 per server node, records looked up by name; an unknown
            // flow (98) or job (99) makes the Monitor offer a restart.
            CommInfo.mSendInfo1202.clear();
            CommInfo.mSendInfo1202.svrid = ServerID;
            // 1202 goes through RunTick, the path the Monitor's periodic poll uses, rather than
            // Run.
            CIRAdapters.MAdapter1202.RunTick();
            Assert.Equal(ERetCode.success, CommInfo.mRecvInfo1202.XYM);

            Dictionary<CData_Job, EJobRunState> states = new Dictionary<CData_Job, EJobRunState>();
            Dictionary<CData_Job, bool> enabled = new Dictionary<CData_Job, bool>();
            int flows = 0;
            // Each C1 record is one flow: part 1 is "app|flow|state" and part 2 is the
            // C3-separated job rows.
            string info = CommInfo.mRecvInfo1202.flowstateinfo;
            for (int i1 = 1; ; i1++)
            {
                string info1 = PubBase.base_GetValue(info, C1, i1);
                if (info1 == null)
                {
                    break;
                }
                string info2 = PubBase.base_GetValue(info1, C2, 1);
                string app = PubBase.base_GetValue(info2, '|', 1);
                string flowName = PubBase.base_GetValue(info2, '|', 2);
                CData_Flow df = global.GetDataObject_Flow(app, flowName);
                Assert.NotNull(df);
                Assert.Equal(EFlowState.fstRunning, (EFlowState)int.Parse(PubBase.base_GetValue(info2, '|', 3)));
                flows++;

                string heap = PubBase.base_GetValue(info1, C2, 2);
                for (int i2 = 1; ; i2++)
                {
                    string info3 = PubBase.base_GetValue(heap, C3, i2);
                    if (info3 == null)
                    {
                        break;
                    }
                    // Job rows are "|"-separated: field 1 is the module, field 2 is the job and
                    // field 3 is the run state.
                    CData_Job dj = global.GetDataObject_Job(app, flowName, PubBase.base_GetValue(info3, '|', 1), PubBase.base_GetValue(info3, '|', 2));
                    Assert.NotNull(dj);
                    // Keys are the Monitor's job objects, so a job reported twice is counted once.
                    states[dj] = (EJobRunState)int.Parse(PubBase.base_GetValue(info3, '|', 3));
                    // Fields 11 to 13 are the IsEnable, IsPause and IsPeriodEnb flags ("1" = set).
                    enabled[dj] = PubBase.base_GetValue(info3, '|', 11) == "1";
                }
            }

            Assert.Equal(1, flows);
            Assert.Equal(EJobRunState.jrsRUNNING, states[MonitorJob(global, "main", "extract")]);
            // Equal counts mean the reply names as many distinct jobs as the model holds, so none
            // is left out.
            Assert.Equal(global.GetAllCData_Job().Count, states.Count);
            // The refresher copies the flags into the Monitor's jobs: an enabled job must stay so.
            Assert.True(LocalJob("main", "extract").IsEnable);
            Assert.True(enabled[MonitorJob(global, "main", "extract")]);
        }

        [Fact]
        public void JobLog1122AndDispatchingLog1123AskWithTheIdsOfTheParentChain()
        {
            CIRData.CIRData global = MonitorLogin();
            CData_Job job = MonitorJob(global, "main", "extract");
            // A job's fourth ancestor is its flow, and both 1122 and 1123 read the server and app
            // ids from two levels above that.
            CData_Flow flow = job.Parent.Parent.Parent.Parent;

            // JobLogDialogWindow: ids from the job's ancestors six and four levels up.
            CommInfo.mSendInfo1122.svrname = job.Parent.Parent.Parent.Parent.Parent.Parent.CtlNode.Name;
            CommInfo.mSendInfo1122.svrid = job.Parent.Parent.Parent.Parent.Parent.Parent.CtlNode.CtlID;
            // The app name comes from the flow (four levels up), while the ids come from two
            // levels higher.
            CommInfo.mSendInfo1122.appname = job.Parent.Parent.Parent.Parent.AppName;
            CommInfo.mSendInfo1122.appid = job.Parent.Parent.Parent.Parent.Parent.Parent.AppID;
            CommInfo.mSendInfo1122.flowname = flow.FlowName;
            CommInfo.mSendInfo1122.flowid = flow.FlowID;
            CommInfo.mSendInfo1122.jobname = job.Name;
            CommInfo.mSendInfo1122.dataflag = EDataEnvFlag.flowcfg;
            // Six levels up from the job equals two levels up from the flow, so this pins both
            // ancestor chains to the fixture's ids.
            Assert.Equal(new object[] { ServerID, AppID, AppName, FlowID },
                new object[] { CommInfo.mSendInfo1122.svrid, CommInfo.mSendInfo1122.appid, CommInfo.mSendInfo1122.appname, CommInfo.mSendInfo1122.flowid });
            CIRAdapters.MAdapter1122.Run(false);
            Assert.Equal(ERetCode.success, CommInfo.mRecvInfo1122.XYM);
            // A non-empty filemsg is the only check on the job log's content.
            Assert.False(string.IsNullOrEmpty(CommInfo.mRecvInfo1122.filemsg));

            // DispatchingLogDialogWindow: ids from the flow's grandparent.
            CommInfo.mSendInfo1123.svrname = flow.Parent.Parent.CtlNode.Name;
            CommInfo.mSendInfo1123.appname = flow.AppName;
            CommInfo.mSendInfo1123.flowname = flow.FlowName;
            CommInfo.mSendInfo1123.svrid = flow.Parent.Parent.CtlNode.CtlID;
            CommInfo.mSendInfo1123.appid = flow.Parent.Parent.AppID;
            CommInfo.mSendInfo1123.flowid = flow.FlowID;
            CommInfo.mSendInfo1123.dataflag = EDataEnvFlag.work;
            CIRAdapters.MAdapter1123.Run(false);
            Assert.Equal(ERetCode.success, CommInfo.mRecvInfo1123.XYM);
            // A CRLF in the text shows that the dispatching log came back as multi-line text.
            Assert.Contains("\r\n", CommInfo.mRecvInfo1123.filemsg);
        }

        [Fact]
        public void ForcePass3204PassesTheJobOnceAndConditionAnalysis3210Answers()
        {
            CIRData.CIRData global = MonitorLogin();
            CData_Job job = MonitorJob(global, "main", "extract");

            // JobSkipCommand.
            CommInfo.mSendInfo3204.svrid = job.Parent.Parent.Parent.Parent.Parent.Parent.CtlNode.CtlID;
            CommInfo.mSendInfo3204.appid = job.Parent.Parent.Parent.Parent.Parent.Parent.AppID;
            CommInfo.mSendInfo3204.flowid = job.Parent.Parent.Parent.Parent.FlowID;
            CommInfo.mSendInfo3204.jobname = job.Name;
            CommInfo.mSendInfo3204.modulname = job.ModulName;
            CIRAdapters.MAdapter3204.Run(false);
            Assert.Equal(ERetCode.success, CommInfo.mRecvInfo3204.XYM);
            // A successful force-pass is visible on the local side as a jrsSUCCESS run state.
            Assert.Equal(EJobRunState.jrsSUCCESS, LocalJob("main", "extract").RunState);

            // The same request is sent again unchanged; refusing it shows that a job can be
            // force-passed only once.
            CIRAdapters.MAdapter3204.Run(false);
            Assert.Equal(ERetCode.failed, CommInfo.mRecvInfo3204.XYM);

            // JobAnalyseCommand: the message is shown whatever the result.
            CommInfo.mSendInfo3210.svrid = job.Parent.Parent.Parent.Parent.Parent.Parent.CtlNode.CtlID;
            CommInfo.mSendInfo3210.appid = job.Parent.Parent.Parent.Parent.Parent.Parent.AppID;
            CommInfo.mSendInfo3210.flowid = job.Parent.Parent.Parent.Parent.FlowID;
            CommInfo.mSendInfo3210.jobname = job.Name;
            CommInfo.mSendInfo3210.modulname = job.ModulName;
            CIRAdapters.MAdapter3210.Run(false);
            Assert.Equal(ERetCode.success, CommInfo.mRecvInfo3210.XYM);
            // Only a non-empty retmsg is required, because the message is shown whatever the
            // result.
            Assert.False(string.IsNullOrEmpty(CommInfo.mRecvInfo3210.retmsg));
        }

        [Fact]
        public void Reload2602ReplacesTheFlowWithTheServersCopy()
        {
            CIRData.CIRData global = MonitorLogin();
            CData_Flow data_flow = global.GetDataObject_Flow(AppName, FlowName);
            // The module count is taken before the reload so it can be compared with the server's
            // copy.
            int moduls = data_flow.DataContainer_Modul.List.Count;

            // FlowReloadFromResourceTreeCommand.
            CommInfo.mSendInfo2602.clear();
            CommInfo.mSendInfo2602.svrid = data_flow.Parent.Parent.CtlNode.CtlID;
            CommInfo.mSendInfo2602.appid = data_flow.Parent.Parent.AppID;
            CommInfo.mSendInfo2602.flowid = data_flow.FlowID;
            CIRAdapters.MAdapter2602.Run(false);
            Assert.Equal(ERetCode.success, CommInfo.mRecvInfo2602.XYM);

            CData_App data_app = global.GetDataObject_App(data_flow.AppName);
            // The old flow is removed before the new one is added, so the app never holds two
            // flows with the same name.
            data_app.DataContainer_Flow.Delete(data_flow);
            string new_flowfile = CommInfo.mRecvInfo2602.flowinfo;
            CData_Flow newdata_flow = global.ParFlowFile.ConvertFromXML(PubBase.base_GetValue(new_flowfile, C2, 1));
            Assert.NotNull(newdata_flow);
            data_app.DataContainer_Flow.Add(newdata_flow);
            // The reloaded flow is compiled from part 2 of the reply, just as at login.
            CompileModules(global, newdata_flow, PubBase.base_GetValue(new_flowfile, C2, 2));

            // Assert.Same shows that name lookups now reach the new object and no longer the
            // deleted one.
            Assert.Same(newdata_flow, global.GetDataObject_Flow(AppName, FlowName));
            Assert.Equal(moduls, newdata_flow.DataContainer_Modul.List.Count);
            Assert.NotNull(MonitorJob(global, "main", "extract"));
        }

        [Fact]
        public void History1105ListsTheJobsOfTheSelectedFlow()
        {
            CIRData.CIRData global = MonitorLogin();
            CData_Flow flow = global.GetDataObject_Flow(AppName, FlowName);
            LocalJob("main", "extract").RunState = EJobRunState.jrsRUNNING;

            // HistoryDialogWindow's query button: ids and names as the dispatching log takes them,
            // the history flag and the business date (today by default).
            CommInfo.mSendInfo1105.svrid = flow.Parent.Parent.CtlNode.CtlID;
            CommInfo.mSendInfo1105.appid = flow.Parent.Parent.AppID;
            CommInfo.mSendInfo1105.flowid = flow.FlowID;
            CommInfo.mSendInfo1105.srvname = flow.Parent.Parent.CtlNode.Name;
            CommInfo.mSendInfo1105.appname = flow.AppName;
            CommInfo.mSendInfo1105.flowname = flow.FlowName;
            // "hostory" is the enum member as declared; it picks the history data environment.
            CommInfo.mSendInfo1105.DataEnvFlag = EDataEnvFlag.hostory;
            // The business date is the year, month and day written as eight digits.
            CommInfo.mSendInfo1105.bussdate = DateTime.Today.ToString("yyyyMMdd");
            CIRAdapters.MAdapter1105.Run(false);
            Assert.Equal(ERetCode.success, CommInfo.mRecvInfo1105.XYM);

            List<JobInfo> rows = CommInfo.mRecvInfo1105.list;
            // Every node of the demo flow's two modules, in tree order, and no other flow's.
            Assert.Equal(new[] { "main/main_root", "main/main_begin", "main/extract", "main/load", "main/load_a", "main/load_b", "main/report", "main/main_end",
                "report/report_root", "report/report_begin", "report/summary", "report/report_end" },
                rows.Select(r => r.modulename + "/" + r.jobname));
            Assert.All(rows, r => Assert.Equal(AppName + "/" + FlowName, r.appname + "/" + r.flowname));
            JobInfo extract = rows.Single(r => r.jobname == "extract");
            Assert.Equal(new object[] { "nulljob", EJobRunState.jrsRUNNING }, new object[] { extract.jobtype, extract.runstate });
        }
    }
}
