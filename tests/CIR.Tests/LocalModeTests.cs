/*
 * Local-mode transactions are driven through CIRAdapters.MAdapterNNNN against the demo data that
 * LocalModeFixture.Login lays out. Login resets CommInfo, builds the program and local models and
 * stops the simulator's timer. Each test fills a CommInfo.mSendInfoNNNN request, runs the adapter,
 * then checks the mRecvInfoNNNN reply, the files written under the working folder, and the flows
 * and jobs held by LocalDealGlobal.CIRData. Flow commands are not carried out at once but wait in
 * SimulateCtl.MLocalCmdManager until a simulator tick, so tests check the queued command and the
 * state the adapter set directly. CommInfo and LocalDealGlobal are static, so these tests rely on
 * running one at a time.
 */
using System;
using System.Globalization;
using System.Linq;
using CIRComm;
using CIRData;
using CIRPub;
using Xunit;
using static CIR.Tests.LocalModeFixture;

namespace CIR.Tests
{
    /// <summary>
    /// Transactions answered in local mode (CIRAdapters.MAdapterNNNN as the programs run them) on
    /// the shipped demo data.
    /// </summary>
    public class LocalModeTests
    {
        /// <summary>
        /// These are the separators of the packed replies. C1 ends each flow record, C2 splits a
        /// flow's XML from its module list, C3 ends each module entry and each 1202 state record,
        /// and C4 encloses a module's text after its name.
        /// </summary>
        private const string C1 = "0B57E56505C1", C2 = "0B57E56505C2", C3 = "0B57E56505C3", C4 = "0B57E56505C4";

        [Fact]
        public void Login8030ReturnsDemoControlConfigurationAndNoLicence()
        {
            // The before time takes off one second, and the range check allows another, since the
            // stamp only has whole seconds.
            DateTime before = DateTime.Now.AddSeconds(-1);
            // Login has already run 8030 and asserted success, and its reply stays in CommInfo for
            // the checks below.
            CIRData.CIRData ui = Login(CIRSysType.Designer);

            // The control configuration comes back as the demo's ctlconf.xml text, unchanged.
            Assert.Equal(DemoText("ctlconf.xml"), CommInfo.mRecvInfo8030.ctlconf);
            Assert.Equal(0, CommInfo.mRecvInfo8030.softtype);
            Assert.Equal(0, CommInfo.mRecvInfo8030.ysdays);
            // uniqueid: the login time (yyyyMMddHHmmss) and 10 random digits.
            string uniqueid = CommInfo.mRecvInfo8030.uniqueid;
            // Fourteen time digits and ten random digits make 24 characters, and only the time
            // part is parsed.
            Assert.Equal(24, uniqueid.Length);
            DateTime stamp = DateTime.ParseExact(uniqueid.Substring(0, 14), "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
            Assert.InRange(stamp, before.AddSeconds(-1), DateTime.Now);

            // Single requires exactly one server node in the configuration, and its id must be the
            // one 1201 and 1202 are sent to.
            CData_CtlNode server = ui.DataContainer_CtlNode.List.Single(c => c.CtlNodeType == ECtlNodeType.cntServer);
            Assert.Equal(ServerID, server.CtlID);
            Assert.Equal(AppName, ui.DataContainer_App.List.Single().AppName);
            // The local side has loaded the demo flow; its jobs wait to be run by the simulator.
            Assert.Equal(new[] { "main", "report" }, LocalFlow(FlowName).DataContainer_Modul.List.Select(m => m.ModulName));
            Assert.Equal(EJobRunState.jrsINIT, LocalJob("main", "extract").RunState);
        }

        [Fact]
        public void Load1201PacksDemoFlowAndItsModules()
        {
            Login(CIRSysType.Designer);
            // Even with appid and flowid 0, the reply carries the demo's one flow.
            CommInfo.mSendInfo1201.svrid = ServerID;
            CommInfo.mSendInfo1201.appid = 0;
            CommInfo.mSendInfo1201.flowid = 0;
            CommInfo.mSendInfo1201.envflag = EDataEnvFlag.flowcfg;

            CIRAdapters.MAdapter1201.Run(false);

            Assert.Equal(ERetCode.success, CommInfo.mRecvInfo1201.XYM);
            // The packing is the flowinfo.fxm text, then C2, then for each module in the flow's
            // order its name, C4, the module file text, C4 and C3. C2 and C1 then close the only
            // flow, and every file's text is placed unchanged.
            string expected = DemoText("DEMO\\flow0001\\flowinfo.fxm") + C2
                + "main" + C4 + DemoText("DEMO\\flow0001\\main.mxm") + C4 + C3
                + "report" + C4 + DemoText("DEMO\\flow0001\\report.mxm") + C4 + C3
                + C2 + C1;
            Assert.Equal(expected, CommInfo.mRecvInfo1201.flowsinfo);
        }

        [Fact]
        public void Create2710WritesNewFlowThatReadsBack()
        {
            Login(CIRSysType.Designer);
            CommInfo.mSendInfo2710.appname = AppName;
            CommInfo.mSendInfo2710.flowname = "newflow";

            CIRAdapters.MAdapter2710.Run(false);

            Assert.Equal(ERetCode.success, CommInfo.mRecvInfo2710.XYM);
            Assert.Equal("newflow", CommInfo.mRecvInfo2710.newflowname);
            // The demo already has flow 1, so the new flow gets id 2 and its files go under
            // flow0002.
            Assert.Equal(2, CommInfo.mRecvInfo2710.newflowid);
            // A fresh CIRData parses the written file, so this checks the disk copy rather than
            // the local side's memory.
            CData_Flow flow = NewCIRData().ParFlowFile.ConvertFromXML(ReadFile("DEMO\\flow0002\\flowinfo.fxm"));
            Assert.Equal("newflow", flow.FlowName);
            Assert.Equal(2, flow.FlowID);
            // A new flow gets a single start module named MainModul.
            Assert.Equal("MainModul", flow.StartModul.ModulName);
            // The module file must equal the XML of the local in-memory module, so disk and memory
            // agree after the create.
            Assert.Equal(LocalFlow("newflow").DataContainer_Modul.GetByName("MainModul").XMLString,
                ReadFile("DEMO\\flow0002\\MainModul.mxm"));
        }

        [Fact]
        public void Create2720WritesNewModuleThatReadsBack()
        {
            Login(CIRSysType.Designer);
            CommInfo.mSendInfo2720.appname = AppName;
            CommInfo.mSendInfo2720.flowname = FlowName;
            CommInfo.mSendInfo2720.modulname = "extra";

            CIRAdapters.MAdapter2720.Run(false);

            Assert.Equal(ERetCode.success, CommInfo.mRecvInfo2720.XYM);
            Assert.Equal("extra", CommInfo.mRecvInfo2720.modulname);
            CData_Flow flow = NewCIRData().ParFlowFile.ConvertFromXML(ReadFile("DEMO\\flow0001\\flowinfo.fxm"));
            // The new module is appended after the existing ones, and the start module stays main.
            Assert.Equal(new[] { "main", "report", "extra" }, flow.DataContainer_Modul.List.Select(m => m.ModulName));
            Assert.Equal("main", flow.StartModul.ModulName);
            string xml = ReadFile("DEMO\\flow0001\\extra.mxm");
            // The new module's begin job is named after the module, with "_beginjob" appended.
            Assert.Contains("<name>extra_beginjob</name>", xml);
            Assert.Equal(LocalFlow(FlowName).DataContainer_Modul.GetByName("extra").XMLString, xml);
        }

        /// <summary>
        /// Single throws unless exactly one command is queued, so a test fails if an adapter queued
        /// nothing or queued twice.
        /// </summary>
        private static FlowCmd QueuedCmd()
        {
            return LocalDealGlobal.SimulateCtl.MLocalCmdManager.List.Single();
        }

        [Fact]
        public void Start3101QueuesStartAndMarksFlowRunning()
        {
            Login(CIRSysType.Monitor);
            CommInfo.mSendInfo3101.appid = AppID;
            CommInfo.mSendInfo3101.flowid = FlowID;

            CIRAdapters.MAdapter3101.Run(false);

            Assert.Equal(ERetCode.success, CommInfo.mRecvInfo3101.XYM);
            // The adapter marks the flow running at once, while the start itself waits in the
            // queue because the timer is stopped.
            Assert.Equal(EFlowState.fstRunning, LocalFlow(FlowName).State);
            Assert.Equal(EFlowCtlCmd.start, QueuedCmd().cmd);
            Assert.Equal(FlowName, QueuedCmd().flowname);
        }

        [Fact]
        public void Stop3102QueuesStopAndMarksFlowStopping()
        {
            Login(CIRSysType.Monitor);
            CommInfo.mSendInfo3102.appid = AppID;
            CommInfo.mSendInfo3102.flowid = FlowID;

            CIRAdapters.MAdapter3102.Run(false);

            Assert.Equal(ERetCode.success, CommInfo.mRecvInfo3102.XYM);
            // Stop reports fstQuitting both in the model and in the reply, because no tick has yet
            // carried the stop out.
            Assert.Equal(EFlowState.fstQuitting, LocalFlow(FlowName).State);
            Assert.Equal(EFlowState.fstQuitting, CommInfo.mRecvInfo3102.flowstate);
            Assert.Equal(EFlowCtlCmd.stop, QueuedCmd().cmd);
        }

        [Fact]
        public void Pause3103WithFlag1PausesFlowAndFlag0ResumesIt()
        {
            Login(CIRSysType.Monitor);
            CommInfo.mSendInfo3103.appid = AppID;
            CommInfo.mSendInfo3103.flowid = FlowID;
            // opflag 1 asks for a pause; further down, 0 asks for a resume.
            CommInfo.mSendInfo3103.opflag = 1;

            CIRAdapters.MAdapter3103.Run(false);

            Assert.Equal(ERetCode.success, CommInfo.mRecvInfo3103.XYM);
            Assert.Equal(EFlowState.fstPause, LocalFlow(FlowName).State);
            Assert.Equal(EFlowCtlCmd.pause, QueuedCmd().cmd);

            // Flag 0 resumes the paused flow: reported as resumed, the recovery queued.
            CommInfo.mSendInfo3103.opflag = 0;
            CIRAdapters.MAdapter3103.Run(false);

            Assert.Equal(ERetCode.success, CommInfo.mRecvInfo3103.XYM);
            Assert.Equal("流程demoflow恢复成功", CommInfo.mRecvInfo3103.retmsg);
            // Last is used because the pause from the first call is still queued ahead of the
            // recovery.
            Assert.Equal(EFlowCtlCmd.recovery, LocalDealGlobal.SimulateCtl.MLocalCmdManager.List.Last().cmd);
        }

        [Fact]
        public void Resume3103OfFlowNotPausedIsRefused()
        {
            Login(CIRSysType.Monitor);
            CommInfo.mSendInfo3103.appid = AppID;
            CommInfo.mSendInfo3103.flowid = FlowID;
            // Resuming a flow that was never paused fails with this exact message, and nothing is
            // queued.
            CommInfo.mSendInfo3103.opflag = 0;

            CIRAdapters.MAdapter3103.Run(false);

            Assert.Equal(ERetCode.failed, CommInfo.mRecvInfo3103.XYM);
            Assert.Equal("流程demoflow不处于暂停状态，无法执行恢复操作", CommInfo.mRecvInfo3103.retmsg);
            Assert.Empty(LocalDealGlobal.SimulateCtl.MLocalCmdManager.List);
        }

        [Fact]
        public void Reset3104QueuesResetAndMarksFlowInit()
        {
            Login(CIRSysType.Monitor);
            CommInfo.mSendInfo3101.appid = AppID;
            CommInfo.mSendInfo3101.flowid = FlowID;
            CIRAdapters.MAdapter3101.Run(false);
            // The start command is cleared so that QueuedCmd sees only what 3104 adds.
            LocalDealGlobal.SimulateCtl.MLocalCmdManager.List.Clear();
            CommInfo.mSendInfo3104.appid = AppID;
            CommInfo.mSendInfo3104.flowid = FlowID;

            CIRAdapters.MAdapter3104.Run(false);

            Assert.Equal(ERetCode.success, CommInfo.mRecvInfo3104.XYM);
            // The flow goes back to fstInit immediately, before any tick runs.
            Assert.Equal(EFlowState.fstInit, LocalFlow(FlowName).State);
            // The simulator resets the jobs only on a reset command.
            Assert.Equal(EFlowCtlCmd.reset, QueuedCmd().cmd);
        }

        /// <summary>
        /// Apps and flows are given by id, modules and jobs by name.
        /// </summary>
        private static void JobIds(SendInfo3203 s, string modul, string job)
        {
            s.appid = AppID;
            s.flowid = FlowID;
            s.modulname = modul;
            s.jobname = job;
        }

        [Fact]
        public void Rerun3203PutsJobBackToWaitWhileFlowRuns()
        {
            Login(CIRSysType.Monitor);
            CommInfo.mSendInfo3101.appid = AppID;
            CommInfo.mSendInfo3101.flowid = FlowID;
            // A rerun needs a running flow, and 3101 marks it running without a tick.
            CIRAdapters.MAdapter3101.Run(false);
            // A finished state is set by hand so the rerun has something to undo: the job returns
            // to jrsINIT to be run again.
            LocalJob("main", "extract").RunState = EJobRunState.jrsSUCCESS;
            JobIds(CommInfo.mSendInfo3203, "main", "extract");

            CIRAdapters.MAdapter3203.Run(false);

            Assert.Equal(ERetCode.success, CommInfo.mRecvInfo3203.XYM);
            Assert.Equal(EJobRunState.jrsINIT, LocalJob("main", "extract").RunState);
        }

        [Fact]
        public void Rerun3203InFlowNotRunningIsRefused()
        {
            // Without 3101 the flow is not running, so the rerun below is refused and the job
            // keeps jrsSUCCESS.
            Login(CIRSysType.Monitor);
            LocalJob("main", "extract").RunState = EJobRunState.jrsSUCCESS;
            JobIds(CommInfo.mSendInfo3203, "main", "extract");

            CIRAdapters.MAdapter3203.Run(false);

            Assert.Equal(ERetCode.failed, CommInfo.mRecvInfo3203.XYM);
            Assert.Equal("其流程demoflow未运行,不能重做该任务", CommInfo.mRecvInfo3203.retmsg);
            Assert.Equal(EJobRunState.jrsSUCCESS, LocalJob("main", "extract").RunState);
        }

        [Fact]
        public void Break3206PausesJobAndRefusesTheSecondTime()
        {
            Login(CIRSysType.Monitor);
            SendInfo3206 s = CommInfo.mSendInfo3206;
            s.appid = AppID;
            s.flowid = FlowID;
            s.modulname = "report";
            s.jobname = "summary";
            // Flag "1" sets the pause, so an identical second request is refused because the job
            // is already paused.
            s.flag = "1";

            CIRAdapters.MAdapter3206.Run(false);

            Assert.Equal(ERetCode.success, CommInfo.mRecvInfo3206.XYM);
            Assert.True(LocalJob("report", "summary").IsPause);

            CIRAdapters.MAdapter3206.Run(false);

            Assert.Equal(ERetCode.failed, CommInfo.mRecvInfo3206.XYM);
            Assert.Equal("该任务已停止,无需设置", CommInfo.mRecvInfo3206.retmsg);
        }

        [Fact]
        public void Disable3208DisablesJobAndRefusesTheSecondTime()
        {
            Login(CIRSysType.Monitor);
            SendInfo3208 s = CommInfo.mSendInfo3208;
            s.appid = AppID;
            s.flowid = FlowID;
            s.modulname = "main";
            s.jobname = "load_a";
            // Flag "0" disables the job, and repeating it is refused because the job is already
            // disabled.
            s.flag = "0";

            CIRAdapters.MAdapter3208.Run(false);

            Assert.Equal(ERetCode.success, CommInfo.mRecvInfo3208.XYM);
            Assert.False(LocalJob("main", "load_a").IsEnable);

            CIRAdapters.MAdapter3208.Run(false);

            Assert.Equal(ERetCode.failed, CommInfo.mRecvInfo3208.XYM);
            Assert.Equal("该任务已失效,无需设置", CommInfo.mRecvInfo3208.retmsg);
        }

        [Fact]
        public void PeriodCheck3209OnJobThatHasItIsRefused()
        {
            Login(CIRSysType.Monitor);
            SendInfo3209 s = CommInfo.mSendInfo3209;
            s.appid = AppID;
            s.flowid = FlowID;
            s.modulname = "main";
            s.jobname = "load_b";
            // The period check of load_b is already on in the demo, so setting it with "1" is
            // refused and only clearing it with "0" succeeds.
            s.flag = "1";

            CIRAdapters.MAdapter3209.Run(false);

            Assert.Equal(ERetCode.failed, CommInfo.mRecvInfo3209.XYM);
            Assert.Equal("该任务日期判断已有效,无需设置", CommInfo.mRecvInfo3209.retmsg);

            s.flag = "0";
            CIRAdapters.MAdapter3209.Run(false);

            Assert.Equal(ERetCode.success, CommInfo.mRecvInfo3209.XYM);
            Assert.False(LocalJob("main", "load_b").IsPeriodEnb);
        }

        [Fact]
        public void SimulatorFinishesJobRunningForMoreThanTwentySeconds()
        {
            Login(CIRSysType.Monitor);
            CommInfo.mSendInfo3101.appid = AppID;
            CommInfo.mSendInfo3101.flowid = FlowID;
            CIRAdapters.MAdapter3101.Run(false);
            CData_Job begin = LocalJob("main", "main_begin");
            // The job is made to look as if it has been running for 65 seconds, past twenty, so a
            // single tick finishes it.
            begin.RunState = EJobRunState.jrsRUNNING;
            begin.StartTime = DateTime.Now.AddSeconds(-65);

            // This calls the private dispatch directly, as the stopped timer would have.
            SimulatorTick();

            Assert.Equal(EJobRunState.jrsSUCCESS, begin.RunState);
            // extract depends on main_begin and starts in the same pass; load_a waits for extract.
            Assert.Equal(EJobRunState.jrsRUNNING, LocalJob("main", "extract").RunState);
            Assert.Equal(EJobRunState.jrsINIT, LocalJob("main", "load_a").RunState);
        }

        [Fact]
        public void States1202CarryTwentyFourHourTimesAndTheJobFlags()
        {
            Login(CIRSysType.Monitor);
            LocalJob("main", "extract").StartTime = new DateTime(2024, 3, 1, 14, 5, 9);
            LocalJob("main", "extract").IsEnable = false;
            CommInfo.mSendInfo1202.svrid = ServerID;

            // RunTick is used here, not Run.
            CIRAdapters.MAdapter1202.RunTick();

            Assert.Equal(ERetCode.success, CommInfo.mRecvInfo1202.XYM);
            // State records in flowstateinfo end with C3, and the one for extract is picked by its
            // |extract| field.
            string record = CommInfo.mRecvInfo1202.flowstateinfo.Split(C3).Single(r => r.Contains("|extract|"));
            // Text before "main|extract|" is cut off so that field 1 is the module name, field 2
            // the job and field 5 the start time.
            record = record.Substring(record.IndexOf("main|extract|", StringComparison.Ordinal));
            // The time is in 24-hour form, so 14:05:09 gives 140509, not 020509.
            Assert.Equal("20240301140509", PubBase.base_GetValue(record, '|', 5));
            // IsEnable, IsPause, IsPeriodEnb as the Monitor reads them ("1" = set).
            Assert.Equal("0", PubBase.base_GetValue(record, '|', 11));
            Assert.Equal("0", PubBase.base_GetValue(record, '|', 12));
            // The period flag was not touched here and reads "1".
            Assert.Equal("1", PubBase.base_GetValue(record, '|', 13));
        }
    }
}
