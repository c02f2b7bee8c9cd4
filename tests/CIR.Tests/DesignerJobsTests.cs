/*
 * Tests run the Designer's local-mode work from start to finish. Each test first calls
 * LoadDesigner to log in and load the demo flow into the model compiled, then fills a CommInfo
 * send block, runs the matching adapter with Run(false), and checks the reply code and what was
 * written to disk or left in the model. The send and receive blocks are static fields on CommInfo,
 * so a block keeps whatever an earlier run put in it unless clear() is called. StoredFlow and
 * ReadFile read back the files the adapters wrote, while ErrorCount reads the compile errors held
 * in the in-memory model. ModulText lets TextEditorSearcher run over a module's text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CIRComm;
using CIRData;
using CIRPub;
using Designer;
using ICSharpCode.TextEditor;
using ICSharpCode.TextEditor.Document;
using ICSharpCode.TextEditor.Undo;
using Xunit;
using static CIR.Tests.LocalModeFixture;

namespace CIR.Tests
{
    /// <summary>
    /// The Designer's jobs in local mode, through the transactions and CIRData calls its commands
    /// and handlers make (Welcome.Init2, UserControlResourceTree's change handlers,
    /// AvalonDockCtl's save methods, the delete, check-out/in and compile commands).
    /// </summary>
    public class DesignerJobsTests
    {
        /// <summary>
        /// Separator tags for PubBase.base_GetValue, as the code uses them: C2 splits a flow entry
        /// into its flow XML (part 1) and its module code list (part 2), C3 splits that list into
        /// single code entries, and C4 splits a code entry into the module name (part 1) and its
        /// XML (part 2).
        /// </summary>
        private const string C2 = "0B57E56505C2", C3 = "0B57E56505C3", C4 = "0B57E56505C4";

        /// <summary>
        /// Login as the Designer, then the flows loaded into the program's model as Welcome.Init2
        /// does (1201 for the server node, each flow and its module code parsed and compiled).
        /// </summary>
        private static CIRData.CIRData LoadDesigner()
        {
            CIRData.CIRData cir = Login(CIRSysType.Designer);
            // Single throws unless the logged-in model holds exactly one server node.
            CData_CtlNode server = cir.DataContainer_CtlNode.List.Single(c => c.CtlNodeType == ECtlNodeType.cntServer);
            // The 1201 block is filled field by field without clear(), so fields not set here keep
            // their earlier values. FlowProperties2713ComeBackOnTheNext1201 runs 1201 again and
            // relies on these fields still being in place.
            CommInfo.mSendInfo1201.svrid = server.CtlID;
            CommInfo.mSendInfo1201.flowid = 0;
            CommInfo.mSendInfo1201.appid = 0;
            CommInfo.mSendInfo1201.envflag = EDataEnvFlag.flowcfg;
            CIRAdapters.MAdapter1201.Run(false);
            Assert.Equal(ERetCode.success, CommInfo.mRecvInfo1201.XYM);
            string s = CommInfo.mRecvInfo1201.flowsinfo;
            // Entries are numbered from 1, and the loop ends at the first n for which
            // base_GetValue returns null. With two flows, n = 1 and 2 are loaded and n = 3 stops
            // the loop. Each entry is read twice, once in the condition and once in the body.
            for (int n = 1; PubBase.base_GetValue(s, "0B57E56505C1", n) != null; n++)
            {
                string flow = PubBase.base_GetValue(s, "0B57E56505C1", n);
                CData_Flow flowData = cir.ParFlowFile.ConvertFromXML(PubBase.base_GetValue(flow, C2, 1));
                // The parsed flow is placed in the app named by its InitAppName, and its modules
                // are filled and compiled only after that.
                cir.DataContainer_App.GetByName(flowData.InitAppName).DataContainer_Flow.Add(flowData);
                AddModulCode(cir, flowData, PubBase.base_GetValue(flow, C2, 2));
            }
            return cir;
        }

        /// <summary>Module code entries into the flow's modules, then the flow compiled.</summary>
        private static void AddModulCode(CIRData.CIRData cir, CData_Flow flowData, string codes)
        {
            // The same numbering from 1 as the flow loop, now over the module code entries of one
            // flow.
            for (int m = 1; PubBase.base_GetValue(codes, C3, m) != null; m++)
            {
                string code = PubBase.base_GetValue(codes, C3, m);
                CData_Modul md = flowData.DataContainer_Modul.GetByName(PubBase.base_GetValue(code, C4, 1));
                // XMLString is set before CompileModulCodeToTree, since the compile step works
                // from that text.
                md.XMLString = PubBase.base_GetValue(code, C4, 2);
                cir.CIRCompile.CompileModulCodeToTree(md);
            }
            // The flow is compiled once, after every one of its modules has been compiled to a
            // tree.
            cir.CIRCompile.CompileFlow(flowData);
        }

        /// <summary>
        /// Parses the flow file from disk with a fresh model from NewCIRData, so the check sees
        /// only what was written and nothing from the test's own model.
        /// </summary>
        private static CData_Flow StoredFlow()
        {
            return NewCIRData().ParFlowFile.ConvertFromXML(ReadFile("DEMO\\flow0001\\flowinfo.fxm"));
        }

        private static int ErrorCount(CIRData.CIRData cir, CData_Flow flow)
        {
            // Counts only entries of type Error that match both the app name and the flow name;
            // other info types and other flows are ignored.
            return cir.DataContainer_CompileErrInfo.List.Count(i => i.AppName == flow.AppName && i.FlowName == flow.FlowName && i.InfoType == EComileInfoType.Error);
        }

        [Fact]
        public void WelcomeLoadsTheDemoFlowIntoTheModelCompiled()
        {
            CIRData.CIRData cir = LoadDesigner();

            CData_Flow flow = cir.GetDataObject_Flow(AppName, FlowName);
            Assert.Equal(FlowID, flow.FlowID);
            Assert.Equal("main", flow.StartModul.ModulName);
            CData_Modul report = flow.DataContainer_Modul.GetByName("report");
            Assert.Equal(DemoText("DEMO\\flow0001\\report.mxm"), report.XMLString);
            Assert.NotNull(report.DataContainer_Job.GetByName("summary"));
            // Zero errors shows the module code parsed in LoadDesigner compiles cleanly as loaded.
            Assert.Equal(0, ErrorCount(cir, flow));
        }

        [Fact]
        public void FlowRename2712AndProperties2713RewriteTheFlowFile()
        {
            CIRData.CIRData cir = LoadDesigner();
            CData_Flow flow = cir.GetDataObject_Flow(AppName, FlowName);

            CommInfo.mSendInfo2712.clear();
            // For a flow, Parent.Parent is the app object that carries CtlNode, AppID and AppName.
            CommInfo.mSendInfo2712.svrid = flow.Parent.Parent.CtlNode.CtlID;
            CommInfo.mSendInfo2712.flowid = flow.FlowID;
            CommInfo.mSendInfo2712.appid = flow.Parent.Parent.AppID;
            CommInfo.mSendInfo2712.appname = flow.Parent.Parent.AppName;
            CommInfo.mSendInfo2712.newflowname = "renamed";
            CommInfo.mSendInfo2712.oldflowname = FlowName;
            CIRAdapters.MAdapter2712.Run(false);
            Assert.Equal(ERetCode.success, CommInfo.mRecvInfo2712.XYM);
            // The rename is checked in the file on disk, not in the in-memory flow.
            Assert.Equal("renamed", StoredFlow().FlowName);

            // A second rename from the old name finds no flow: the handler then rolls back.
            CIRAdapters.MAdapter2712.Run(false);
            // The send block still holds oldflowname = FlowName from the first run, and that flow
            // was already renamed.
            Assert.Equal(ERetCode.failed, CommInfo.mRecvInfo2712.XYM);

            CommInfo.mSendInfo2713.clear();
            CommInfo.mSendInfo2713.appname = AppName;
            CommInfo.mSendInfo2713.flowid = flow.FlowID;
            CommInfo.mSendInfo2713.flowname = "renamed";
            CommInfo.mSendInfo2713.flowdesc = "new description";
            CommInfo.mSendInfo2713.maxjob = flow.MaxJob;
            CommInfo.mSendInfo2713.startmodulname = "report";
            // Passing the name at DateType in DateParaList keeps the flow's date parameter as it
            // was.
            CommInfo.mSendInfo2713.workdataparaname = flow.DateParaList[flow.DateType];
            CIRAdapters.MAdapter2713.Run(false);
            Assert.Equal(ERetCode.success, CommInfo.mRecvInfo2713.XYM);
            CData_Flow stored = StoredFlow();
            Assert.Equal("new description", stored.Desc);
            // The start module changed from main to report, read back from the rewritten file.
            Assert.Equal("report", stored.StartModul.ModulName);
        }

        /// <summary>
        /// 并行度, 日期类型 and 是否子流程 as the property pane's handler sends them, then the flow
        /// loaded again by 1201 as Welcome does.
        /// </summary>
        [Fact]
        public void FlowProperties2713ComeBackOnTheNext1201()
        {
            CIRData.CIRData cir = LoadDesigner();
            CData_Flow flow = cir.GetDataObject_Flow(AppName, FlowName);

            CommInfo.mSendInfo2713.clear();
            CommInfo.mSendInfo2713.appname = AppName;
            CommInfo.mSendInfo2713.flowname = FlowName;
            CommInfo.mSendInfo2713.flowdesc = flow.Desc;
            CommInfo.mSendInfo2713.startmodulname = flow.StartModul.ModulName;
            CommInfo.mSendInfo2713.maxjob = 3;
            // The values written here are read back below: maxjob 3, sysdate and issubflow 1,
            // which becomes IsSubFlow true.
            CommInfo.mSendInfo2713.workdataparaname = "sysdate";
            CommInfo.mSendInfo2713.issubflow = 1;
            CIRAdapters.MAdapter2713.Run(false);
            Assert.Equal(ERetCode.success, CommInfo.mRecvInfo2713.XYM);

            // 1201 runs again with the send fields LoadDesigner left in place. Only entry 1 is
            // read, so the check expects the demo flow to come first.
            CIRAdapters.MAdapter1201.Run(false);
            string flowInfo = PubBase.base_GetValue(CommInfo.mRecvInfo1201.flowsinfo, "0B57E56505C1", 1);
            CData_Flow reloaded = cir.ParFlowFile.ConvertFromXML(PubBase.base_GetValue(flowInfo, C2, 1));
            Assert.Equal(3, reloaded.MaxJob);
            Assert.Equal("sysdate", reloaded.WorkDateParaName);
            Assert.True(reloaded.IsSubFlow);
        }

        [Fact]
        public void ModulRename2722AndDescription2723RewriteModulAndFlowFiles()
        {
            CIRData.CIRData cir = LoadDesigner();
            CData_Modul modul = cir.GetDataObject_Flow(AppName, FlowName).DataContainer_Modul.GetByName("report");

            CommInfo.mSendInfo2722.clear();
            // For a module, Parent.Parent.Parent.Parent is the app and Parent.Parent is the flow.
            CommInfo.mSendInfo2722.svrid = modul.Parent.Parent.Parent.Parent.CtlNode.CtlID;
            CommInfo.mSendInfo2722.appid = modul.Parent.Parent.Parent.Parent.AppID;
            CommInfo.mSendInfo2722.appname = modul.Parent.Parent.Parent.Parent.AppName;
            CommInfo.mSendInfo2722.flowid = modul.Parent.Parent.FlowID;
            CommInfo.mSendInfo2722.flowname = modul.Parent.Parent.FlowName;
            CommInfo.mSendInfo2722.newmodulname = "summary";
            CommInfo.mSendInfo2722.oldmodulname = "report";
            CIRAdapters.MAdapter2722.Run(false);
            Assert.Equal(ERetCode.success, CommInfo.mRecvInfo2722.XYM);
            // The rename moves the module's text unchanged into summary.mxm and removes
            // report.mxm, for which ReadFile gives null.
            Assert.Equal(DemoText("DEMO\\flow0001\\report.mxm"), ReadFile("DEMO\\flow0001\\summary.mxm"));
            Assert.Null(ReadFile("DEMO\\flow0001\\report.mxm"));
            // The flow file lists its modules in order, with the renamed one keeping its place
            // after main.
            Assert.Equal(new[] { "main", "summary" }, StoredFlow().DataContainer_Modul.List.Select(m => m.ModulName));

            CommInfo.mSendInfo2723.clear();
            CommInfo.mSendInfo2723.appname = AppName;
            CommInfo.mSendInfo2723.flowname = FlowName;
            CommInfo.mSendInfo2723.modulname = "summary";
            CommInfo.mSendInfo2723.moduldesc = "daily summary";
            CIRAdapters.MAdapter2723.Run(false);
            Assert.Equal(ERetCode.success, CommInfo.mRecvInfo2723.XYM);
            Assert.Equal("daily summary", StoredFlow().DataContainer_Modul.GetByName("summary").Desc);

            // A flow file that cannot be written fails the change.
            File.Delete(PathOf("DEMO\\flow0001\\flowinfo.fxm"));
            // A directory now stands at the flow file's path, so the file cannot be written there.
            Directory.CreateDirectory(PathOf("DEMO\\flow0001\\flowinfo.fxm"));
            CIRAdapters.MAdapter2723.Run(false);
            Assert.Equal(ERetCode.failed, CommInfo.mRecvInfo2723.XYM);

            // The description of a module the local side does not have is refused.
            CommInfo.mSendInfo2723.modulname = "report";
            CIRAdapters.MAdapter2723.Run(false);
            Assert.Equal(ERetCode.failed, CommInfo.mRecvInfo2723.XYM);
        }

        [Fact]
        public void Variables2730ReplaceTheFlowParameters()
        {
            CIRData.CIRData cir = LoadDesigner();
            CData_Flow flow = cir.GetDataObject_Flow(AppName, FlowName);
            StructPara para = new StructPara { ParaName = "region", ParaValue = "north", ParaType = ParaType.comm, IsEncryption = false };
            // The parameter is added to the model first, and tmpls copies the list after that, so
            // region is its last entry.
            flow.DataContainer_FlowPara.Add(para);
            List<CData_Para> tmpls = new List<CData_Para>(flow.DataContainer_FlowPara.List);

            CommInfo.mSendInfo2730.clear();
            CommInfo.mSendInfo2730.svrid = flow.Parent.Parent.CtlNode.CtlID;
            CommInfo.mSendInfo2730.appid = flow.Parent.Parent.AppID;
            CommInfo.mSendInfo2730.appname = flow.Parent.Parent.AppName;
            CommInfo.mSendInfo2730.flowid = flow.FlowID;
            CommInfo.mSendInfo2730.flowname = flow.FlowName;
            CommInfo.mSendInfo2730.paralist = tmpls;
            CIRAdapters.MAdapter2730.Run(false);

            Assert.Equal(ERetCode.success, CommInfo.mRecvInfo2730.XYM);
            List<CData_Para> stored = StoredFlow().DataContainer_FlowPara.List;
            // The stored names match the sent list in the same order. The workdate parameter
            // already in the flow is still there beside the new one.
            Assert.Equal(tmpls.Select(p => p.ParaName), stored.Select(p => p.ParaName));
            Assert.Contains(stored, p => p.ParaName == "workdate");
            CData_Para region = stored.Last();
            Assert.Equal("region", region.ParaName);
            Assert.Equal("north", region.ParaValue);
            // Value and type come back as sent, not just the name.
            Assert.Equal(ParaType.comm, region.Type);
        }

        /// <summary>
        /// Fills the 2724 block from the module's app and flow, but takes the module name
        /// separately so a name that does not exist can be sent.
        /// </summary>
        private static void Save2724(CData_Modul modul, string modulname, string xml)
        {
            CommInfo.mSendInfo2724.clear();
            CommInfo.mSendInfo2724.svrid = modul.Parent.Parent.Parent.Parent.CtlNode.CtlID;
            CommInfo.mSendInfo2724.appid = modul.Parent.Parent.Parent.Parent.AppID;
            CommInfo.mSendInfo2724.appname = modul.Parent.Parent.Parent.Parent.AppName;
            CommInfo.mSendInfo2724.flowid = modul.Parent.Parent.FlowID;
            CommInfo.mSendInfo2724.flowname = modul.Parent.Parent.FlowName;
            CommInfo.mSendInfo2724.modulname = modulname;
            CommInfo.mSendInfo2724.xmlinfo = xml;
            CIRAdapters.MAdapter2724.Run(false);
        }

        [Fact]
        public void Save2724WritesTheModulAndReportsAFailureForAnUnknownModul()
        {
            CIRData.CIRData cir = LoadDesigner();
            CData_Modul report = cir.GetDataObject_Flow(AppName, FlowName).DataContainer_Modul.GetByName("report");
            // Swapping one program name gives text that differs from the file, so the write can be
            // seen on disk.
            string xml = DemoText("DEMO\\flow0001\\report.mxm").Replace("summary.sh", "summary2.sh");

            Save2724(report, "report", xml);
            Assert.Equal(ERetCode.success, CommInfo.mRecvInfo2724.XYM);
            Assert.Equal(xml, ReadFile("DEMO\\flow0001\\report.mxm"));

            // SaveModulDesignerDocument takes this reply as a failed save, in either login mode.
            Save2724(report, "nosuchmodul", xml);
            Assert.Equal(ERetCode.failed, CommInfo.mRecvInfo2724.XYM);
        }

        [Fact]
        public void NullJobParaAndExpParaCompileInTheDesignerAndAtTheNextLogin()
        {
            CIRData.CIRData cir = LoadDesigner();
            CData_Flow flow = cir.GetDataObject_Flow(AppName, FlowName);
            CData_Modul main = flow.DataContainer_Modul.GetByName("main");
            // Adds para and exppara values to the extract job right after its progname.
            main.XMLString = main.XMLString.Replace("<progname>extract.sh</progname>", "<progname>extract.sh</progname><para>-d</para><exppara>-x</exppara>");
            Save2724(main, "main", main.XMLString);

            // CompileFlowCommand.Deal, then the next login's InitSimulateData, compile the module.
            cir.CIRCompile.CompileModulCodeToTree(main);
            cir.CIRCompile.CompileFlow(flow);
            Assert.Equal(0, ErrorCount(cir, flow));
            Login(CIRSysType.Designer, false);
            // The parameters must come through in both the Designer's own model and the
            // LocalDealGlobal.CIRData model.
            foreach (CIRData.CIRData model in new[] { cir, LocalDealGlobal.CIRData })
            {
                CData_Job extract = model.GetDataObject_Job(AppName, FlowName, "main", "extract");
                Assert.Equal("-d", extract.Para.value);
                Assert.Equal("-x", extract.ExpPara.value);
            }
        }

        [Fact]
        public void Delete2721RemovesTheModulAnd2711TheFlow()
        {
            CIRData.CIRData cir = LoadDesigner();
            CData_Flow flow = cir.GetDataObject_Flow(AppName, FlowName);

            CommInfo.mSendInfo2721.clear();
            CommInfo.mSendInfo2721.appname = AppName;
            CommInfo.mSendInfo2721.flowid = flow.FlowID;
            CommInfo.mSendInfo2721.flowname = FlowName;
            CommInfo.mSendInfo2721.modulname = "report";
            CIRAdapters.MAdapter2721.Run(false);
            Assert.Equal(ERetCode.success, CommInfo.mRecvInfo2721.XYM);
            // Deleting the module removes its file and its entry in the flow file, leaving only
            // main.
            Assert.Null(ReadFile("DEMO\\flow0001\\report.mxm"));
            Assert.Equal(new[] { "main" }, StoredFlow().DataContainer_Modul.List.Select(m => m.ModulName));

            CommInfo.mSendInfo2711.clear();
            CommInfo.mSendInfo2711.appname = AppName;
            CommInfo.mSendInfo2711.flowid = flow.FlowID;
            CommInfo.mSendInfo2711.flowname = FlowName;
            CIRAdapters.MAdapter2711.Run(false);
            Assert.Equal(ERetCode.success, CommInfo.mRecvInfo2711.XYM);
            // Deleting the flow removes its remaining module file and the flow file, and LocalFlow
            // finds nothing by that name.
            Assert.Null(ReadFile("DEMO\\flow0001\\main.mxm"));
            Assert.Null(ReadFile("DEMO\\flow0001\\flowinfo.fxm"));
            Assert.Null(LocalFlow(FlowName));
        }

        [Fact]
        public void CheckOut2740ReplacesTheFlowWithTheStoredOneAndCheckIn2741Accepts()
        {
            CIRData.CIRData cir = LoadDesigner();
            CData_Flow flow = cir.GetDataObject_Flow(AppName, FlowName);
            string xml = DemoText("DEMO\\flow0001\\report.mxm").Replace("summary.sh", "summary2.sh");
            // A changed module is saved before check-out, so the flow that comes back must carry
            // the change, checked below.
            Save2724(flow.DataContainer_Modul.GetByName("report"), "report", xml);

            CommInfo.mSendInfo2740.clear();
            CommInfo.mSendInfo2740.svrid = flow.Parent.Parent.CtlNode.CtlID;
            CommInfo.mSendInfo2740.appid = flow.Parent.Parent.AppID;
            CommInfo.mSendInfo2740.flowid = flow.FlowID;
            CIRAdapters.MAdapter2740.Run(false);
            Assert.Equal(ERetCode.success, CommInfo.mRecvInfo2740.XYM);

            // FlowCheckOutCommand: the old flow out, the returned one in, compiled, checked out.
            string flowinfo = CommInfo.mRecvInfo2740.flowinfo;
            CData_App app = cir.GetDataObject_App(flow.AppName);
            // The order is: old flow out of the app, returned flow in, its modules filled and
            // compiled, then marked checked out.
            app.DataContainer_Flow.Delete(flow);
            CData_Flow flowData = cir.ParFlowFile.ConvertFromXML(PubBase.base_GetValue(flowinfo, C2, 1));
            app.DataContainer_Flow.Add(flowData);
            AddModulCode(cir, flowData, PubBase.base_GetValue(flowinfo, C2, 2));
            flowData.IsCheckOut = true;

            // Assert.Same shows that a lookup by name now returns the new object and not the
            // deleted one.
            Assert.Same(flowData, cir.GetDataObject_Flow(AppName, FlowName));
            Assert.Equal(xml, flowData.DataContainer_Modul.GetByName("report").XMLString);
            Assert.Equal(0, ErrorCount(cir, flowData));

            CommInfo.mSendInfo2741.clear();
            CommInfo.mSendInfo2741.svrid = flowData.Parent.Parent.CtlNode.CtlID;
            CommInfo.mSendInfo2741.appid = flowData.Parent.Parent.AppID;
            CommInfo.mSendInfo2741.flowid = flowData.FlowID;
            CIRAdapters.MAdapter2741.Run(false);
            Assert.Equal(ERetCode.success, CommInfo.mRecvInfo2741.XYM);
        }

        [Fact]
        public void CompileCountsTheErrorsOfAFlowAndSendsOnlyACleanOneTo2601()
        {
            CIRData.CIRData cir = LoadDesigner();
            CData_Flow flow = cir.GetDataObject_Flow(AppName, FlowName);
            CData_Modul main = flow.DataContainer_Modul.GetByName("main");

            // CompileFlowCommand.Deal: compile, count the flow's errors, 2601 only without any.
            string good = main.XMLString;
            // A reference to a module name the flow does not have makes the compile report an
            // error.
            main.XMLString = good.Replace("<name>report</name>", "<name>nosuchmodul</name>");
            cir.CIRCompile.CompileModulCodeToTree(main);
            cir.CIRCompile.CompileFlow(flow);
            Assert.True(ErrorCount(cir, flow) > 0);
            // A period whose month is outside 1-12 is an error too.
            main.XMLString = good.Replace("<progname>extract.sh</progname>", "<progname>extract.sh</progname><period>0 0 0 1 13 *</period>");
            cir.CIRCompile.CompileModulCodeToTree(main);
            cir.CIRCompile.CompileFlow(flow);
            Assert.True(ErrorCount(cir, flow) > 0);
            // So is a module whose root is not serial.
            main.XMLString = "<parallel></parallel>";
            cir.CIRCompile.CompileModulCodeToTree(main);
            cir.CIRCompile.CompileFlow(flow);
            Assert.True(ErrorCount(cir, flow) > 0);

            // After the good text is compiled again the count is zero, so errors from earlier
            // compiles do not remain in the count.
            main.XMLString = good;
            cir.CIRCompile.CompileModulCodeToTree(main);
            cir.CIRCompile.CompileFlow(flow);
            Assert.Equal(0, ErrorCount(cir, flow));
            CommInfo.mSendInfo2601.clear();
            CommInfo.mSendInfo2601.svrid = flow.Parent.Parent.CtlNode.CtlID;
            CommInfo.mSendInfo2601.appid = flow.Parent.Parent.AppID;
            CommInfo.mSendInfo2601.flowid = flow.FlowID;
            // 2601 is sent only once ErrorCount is zero, as the comment above describes.
            CIRAdapters.MAdapter2601.Run(false);
            Assert.Equal(ERetCode.success, CommInfo.mRecvInfo2601.XYM);
        }
        /// <summary>A module's text as the editor document the searcher reads.</summary>
        private sealed class ModulText : IDocument
        {
            public ModulText(string text) { TextContent = text; }
            public string TextContent { get; private set; }
            /// <summary>
            /// Only TextContent holds data. The members that throw make the test fail if the
            /// searcher ever reaches them here.
            /// </summary>
            public IList<LineSegment> LineSegmentCollection { get { throw new NotSupportedException(); } }
            public TextLocation OffsetToPosition(int offset) { throw new NotSupportedException(); }
            public UndoStack UndoStack { get { throw new NotSupportedException(); } }
            public FoldingManager FoldingManager { get { throw new NotSupportedException(); } }
            public IHighlightingStrategy HighlightingStrategy { get; set; }
        }

        [Fact]
        public void SearchOverTheFlowsModulsFindsWrapsAndMatchesWholeWords()
        {
            CIRData.CIRData cir = LoadDesigner();
            // CtlSearchAndReplace in the current flow: each module's text in turn, from offset 0.
            List<CData_Modul> moduls = cir.GetDataObject_Flow(AppName, FlowName).DataContainer_Modul.List;
            TextEditorSearcher searcher = new TextEditorSearcher();
            // Uppercase search text against lowercase module text: with MatchCase not yet set, the
            // match ignores case.
            searcher.LookFor = "SUMMARY";
            bool looped;
            List<string> hits = new List<string>();
            foreach (CData_Modul modul in moduls)
            {
                searcher.Document = new ModulText(modul.XMLString);
                // Each module's search starts at offset 0. A hit is counted only if the search did
                // not wrap to reach it.
                TextRange range = searcher.FindNext(0, false, out looped);
                if (range != null && !looped)
                {
                    // The range points at the lowercase text in the module, showing case was
                    // ignored.
                    Assert.Equal("summary", modul.XMLString.Substring(range.Offset, range.Length));
                    hits.Add(modul.ModulName);
                }
            }
            Assert.Equal(new[] { "report" }, hits);

            // Past the last match the search wraps to the first and says so; case and whole words
            // are kept when asked.
            string report = moduls.Single(m => m.ModulName == "report").XMLString;
            searcher.Document = new ModulText(report);
            // Starting one character past the last match leaves no match ahead, so the search has
            // to wrap.
            int last = report.LastIndexOf("summary", StringComparison.Ordinal);
            TextRange wrapped = searcher.FindNext(last + 1, false, out looped);
            Assert.True(looped);
            // The wrapped search lands on the first occurrence in the text.
            Assert.Equal(report.IndexOf("summary", StringComparison.Ordinal), wrapped.Offset);
            searcher.MatchCase = true;
            // Once MatchCase is on, the uppercase text matches nowhere in the lowercase module, so
            // the result is null.
            Assert.Null(searcher.FindNext(0, false, out looped));
            searcher.LookFor = "summary";
            // The true argument searches backward from the end of the text, reaching the last
            // match without wrapping.
            Assert.Equal(last, searcher.FindNext(report.Length, true, out looped).Offset);
            Assert.False(looped);
            searcher.LookFor = "report";
            // The first occurrence of report in the text sits inside report_root.
            Assert.Equal(report.IndexOf("report_root", StringComparison.Ordinal), searcher.FindNext(0, false, out looped).Offset);
            searcher.MatchWholeWordOnly = true;
            // With MatchWholeWordOnly set, no standalone report remains in the text, so the result
            // is null.
            Assert.Null(searcher.FindNext(0, false, out looped));
        }
    }
}
