/*
 * Tests of the CIRData model, each on its own fresh model. NewCIRData builds the model and
 * LoadFlow compiles module XML into job trees and a flow. The tests then read the job tree,
 * NodeIDs, predecessor lists (GXLean), diagram positions and compile errors, and they edit the
 * tree through the job container and watch its events. Other tests cover the control-node layout,
 * FormatXML and the per-job users of a shared resource. NewCIRData must run before LoadFlow,
 * because LoadFlow looks up the app "DEMO" that NewCIRData adds. No test shares state with
 * another, so they can run in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using CIRData;
using CIRPub;
using Xunit;

namespace CIR.Tests
{
    public class CIRDataTests
    {
        /// <summary>
        /// The fixture's model plus the job type "shell" (default para "-x"), as ctlconf.xml would
        /// add it, and the demo's server SRV1 with its app DEMO.
        /// </summary>
        private static CIRData.CIRData NewCIRData()
        {
            CIRData.CIRData cir = LocalModeFixture.NewCIRData();
            CData_JobType shell = new CData_JobType();
            // The TypeName setter loads the type's icons (WPF).
            typeof(CData_JobType).GetField("mTypeName", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(shell, "shell");
            // JobTreeAddMoveAndDeleteRaiseTheirEvents expects a freshly added shell job to carry
            // this "-x".
            shell.DefaultPara = "-x";
            cir.DataContainer_JobType.Add(shell);

            // SRV1 is the app's control node, which is how OstrResourceKeepsItsUsersPerJob reaches
            // DataContainer_OstrInfo through app.CtlNode.
            CData_CtlNode srv = new CData_CtlNode(cir.DataContainer_CtlNode);
            srv.Name = "SRV1";
            cir.DataContainer_CtlNode.Add(srv);
            CData_App app = new CData_App(cir.DataContainer_App);
            app.AppName = "DEMO";
            app.CtlNode = srv;
            cir.DataContainer_App.Add(app);
            return cir;
        }

        /// <summary>
        /// Builds the def-flow XML with one module entry per name, using the name as its desc too.
        /// The flow always starts at "main", which LoadFlow gives to the first module.
        /// </summary>
        private static string FlowInfo(params string[] moduls)
        {
            string defs = string.Concat(moduls.Select(m => "<module><name>" + m + "</name><desc>" + m + "</desc></module>"));
            return "<def-flow><appid>1</appid><appname>DEMO</appname><flowname>demoflow</flowname><flowid>1</flowid>" +
                   "<desc>demo</desc><maxjob>10</maxjob><flowstate>fstInit</flowstate><startmodule>main</startmodule>" +
                   "<workdateparaname>workdate</workdateparaname><issubflow>N</issubflow>" +
                   "<def-module>" + defs + "</def-module><def-para/></def-flow>";
        }

        // main: b1, a comment, job1 (own para and lean), a parallel p (para P) with a and b, e1.
        private const string MainXml =
            "<!-- demo module -->\r\n" +
            "<serial><name>root</name>\r\n" +
            "  <begin><name>b1</name></begin>\r\n" +
            "  <!-- user area -->\r\n" +
            "  <shell><name>job1</name><progname>job1.sh</progname><para>-v</para><lean>x</lean></shell>\r\n" +
            "  <parallel><name>p</name><para>P</para>\r\n" +
            "    <shell><name>a</name><progname>a.sh</progname></shell>\r\n" +
            "    <shell><name>b</name><progname>b.sh</progname></shell>\r\n" +
            "  </parallel>\r\n" +
            "  <end><name>e1</name></end>\r\n" +
            "</serial>";

        /// <summary>
        /// Loads the way the programs do at start-up (SimulateDataCtl.InitSimulateData): flow file,
        /// module code, module trees, then the flow.
        /// </summary>
        private static CData_Flow LoadFlow(CIRData.CIRData cir, params string[] modulXml)
        {
            CData_App app = cir.DataContainer_App.GetByName("DEMO");
            // The first XML string becomes "main" and the rest "sub1", "sub2" and so on; three
            // strings give main, sub1, sub2.
            string[] names = modulXml.Select((x, i) => i == 0 ? "main" : "sub" + i).ToArray();
            CData_Flow flow = cir.ParFlowFile.ConvertFromXML(FlowInfo(names));
            app.DataContainer_Flow.Add(flow);
            // Module k gets modulXml[k], so the parsed module list must keep the order of the
            // names given to FlowInfo, with one XML string per module.
            for (int k = 0; k < flow.DataContainer_Modul.List.Count; k++)
            {
                flow.DataContainer_Modul.List[k].XMLString = modulXml[k];
                cir.CIRCompile.CompileModulCodeToTree(flow.DataContainer_Modul.List[k]);
            }
            // The tests read predecessor lists, positions and compile errors only after this call.
            cir.CIRCompile.CompileFlow(flow);
            return flow;
        }

        private static List<string> ChildNames(CDataContainer_Job jobs, CTreeListNode<CData_Job> node)
        {
            // Only the direct children, in tree order; jobs inside a nested group are not
            // included.
            return jobs.ChildNodes(node).Select(n => n.Data.Name).ToList();
        }

        [Fact]
        public void ModulXmlCompilesToJobTreeAndBackToXml()
        {
            CIRData.CIRData cir = NewCIRData();
            CData_Flow flow = LoadFlow(cir, MainXml);
            CData_Modul main = flow.DataContainer_Modul.GetByName("main");
            CDataContainer_Job jobs = main.DataContainer_Job;

            // The root is the outer serial group. Its children list p but not a and b, which sit
            // under p.
            CTreeListNode<CData_Job> root = jobs.RootNode();
            Assert.Equal("root", root.Data.Name);
            Assert.Equal(new[] { "b1", "job1", "p", "e1" }, ChildNames(jobs, root));
            CData_Job a = jobs.GetByName("a");
            Assert.Equal("p", a.ParentJob.Name);
            Assert.Equal("DEMO", a.AppName);
            Assert.Equal("main", a.ModulName);
            // a inherits the group's para; job1 keeps its own, the type's default is not used.
            Assert.Equal("P", a.Para.value);
            Assert.Equal(EValueFlag.vfInherit, a.Para.vflag);
            Assert.Equal("-v", jobs.GetByName("job1").Para.value);
            // A freshly compiled job starts in jrsINIT.
            Assert.Equal(EJobRunState.jrsINIT, a.RunState);
            // Only errors are ruled out here. After the recompile further down, the info list must
            // be empty altogether.
            Assert.DoesNotContain(cir.DataContainer_CompileErrInfo.List, i => i.InfoType == EComileInfoType.Error);

            // Writing the code numbers the jobs as compiling it did (comments get no number), so
            // the predecessor lists stay valid.
            Dictionary<string, int> ids = jobs.ToListNode().Where(j => j.Name != "").ToDictionary(j => j.Name, j => j.NodeID);
            cir.CIRCompile.CompileModulTreeToCode(main);
            Assert.Equal(ids, jobs.ToListNode().Where(j => j.Name != "").ToDictionary(j => j.Name, j => j.NodeID));
            // The leading comment sits before the root element, so Root is the serial group.
            XElement serial = XDocument.Parse(main.XMLString).Root;
            Assert.Equal("serial", serial.Name.LocalName);
            Assert.Contains(serial.Nodes().OfType<XComment>(), c => c.Value == " user area ");
            // HasElements keeps the step elements and drops the root's own <name>, which has no
            // child elements.
            Assert.Equal(new[] { "begin", "shell", "parallel", "end" }, serial.Elements().Where(e => e.HasElements).Select(e => e.Name.LocalName));
            XElement xa = serial.Element("parallel").Elements("shell").First();
            Assert.Equal("a", xa.Element("name").Value);
            Assert.Null(xa.Element("para"));                     // inherited, so not written
            Assert.Equal("-v", serial.Element("shell").Element("para").Value);
            // The unknown lean element survives the write.
            Assert.Equal("x", serial.Element("shell").Element("lean").Value);

            // The written code (no byte order mark before it) compiles to the same tree and flow.
            Assert.StartsWith("<!-- demo module -->", main.XMLString);
            // The tree is cleared so that the recompile builds it only from the written code, not
            // on top of the old nodes.
            jobs.Clear();
            cir.CIRCompile.CompileModulCodeToTree(main);
            cir.CIRCompile.CompileFlow(flow);
            Assert.Empty(cir.DataContainer_CompileErrInfo.List);
            root = jobs.RootNode();
            Assert.Equal(new[] { "b1", "job1", "p", "e1" }, ChildNames(jobs, root));
            // Index 2 of the root's children is the parallel group p.
            Assert.Equal(new[] { "a", "b" }, ChildNames(jobs, jobs.ChildNodes(root)[2]));
            // b gets P back through inheritance even though its para was not written.
            Assert.Equal("P", jobs.GetByName("b").Para.value);
        }

        [Fact]
        public void CompiledTreeGetsDiagramPositions()
        {
            CIRData.CIRData cir = NewCIRData();
            CDataContainer_Job jobs = LoadFlow(cir, MainXml).DataContainer_Modul.GetByName("main").DataContainer_Job;
            // Shorthand for looking a job up by name.
            Func<string, CData_Job> j = n => jobs.GetByName(n);
            // One column per step; a and b straddle job1, e1 is centred on them.
            Assert.Equal(new[] { 0, 0 }, new[] { j("b1").Pos.x, j("b1").Pos.y });
            Assert.Equal(new[] { 1, 0 }, new[] { j("job1").Pos.x, j("job1").Pos.y });
            // x counts the steps: b1 is 0, job1 is 1, both branches of p share 2 and e1 is 3. The
            // branches' y lie one above and one below job1's 0.
            Assert.Equal(new[] { 2, -1 }, new[] { j("a").Pos.x, j("a").Pos.y });
            Assert.Equal(new[] { 2, 1 }, new[] { j("b").Pos.x, j("b").Pos.y });
            Assert.Equal(new[] { 3, 0 }, new[] { j("e1").Pos.x, j("e1").Pos.y });
        }

        [Fact]
        public void PredecessorsFollowNestedSerialAndParallelGroupsPastComments()
        {
            // root holds b1, a serial s (x, a comment, y), a parallel p (z and a serial s2 of u
            // and v), and e1.
            string xml =
                "<serial><name>root</name><begin><name>b1</name></begin>" +
                "<serial><name>s</name><shell><name>x</name><progname>x</progname></shell><!-- between -->" +
                "<shell><name>y</name><progname>y</progname></shell></serial>" +
                "<parallel><name>p</name><shell><name>z</name><progname>z</progname></shell>" +
                "<serial><name>s2</name><shell><name>u</name><progname>u</progname></shell>" +
                "<shell><name>v</name><progname>v</progname></shell></serial></parallel>" +
                "<end><name>e1</name></end></serial>";
            CIRData.CIRData cir = NewCIRData();
            CDataContainer_Job jobs = LoadFlow(cir, xml).DataContainer_Modul.GetByName("main").DataContainer_Job;
            // GXLean is a comma-separated list of NodeIDs, mapped back to names here. Empty
            // entries are dropped, so a job with no predecessors gives "". Ids of z and v give
            // "z,v".
            Func<string, string> lean = n => string.Join(",", jobs.GetByName(n).GXLean.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(id => jobs.GetByID(int.Parse(id)).Name));
            Assert.Equal("b1", lean("x"));       // first of a serial group waits for what precedes the group
            Assert.Equal("x", lean("y"));        // the comment between them is skipped
            Assert.Equal("y", lean("z"));        // after a serial group: its last job
            // u opens serial s2 inside p, so, like z, it waits for y, the job before p.
            Assert.Equal("y", lean("u"));
            Assert.Equal("u", lean("v"));
            Assert.Equal("z,v", lean("e1"));     // after a parallel group: the last job of every branch
            Assert.Equal("", lean("p"));         // groups get none
        }

        [Fact]
        public void FlowWithIncludeOfMissingModulReportsCompileError()
        {
            // The include names a module the flow lacks; the flow has only main.
            string xml =
                "<serial><name>root</name><begin><name>b1</name></begin>" +
                "<include><name>nosuchmodul</name></include>" +
                "<end><name>e1</name></end></serial>";
            CIRData.CIRData cir = NewCIRData();
            CData_Flow flow = LoadFlow(cir, xml);

            // Exactly one error is allowed; other kinds of info may also be present.
            CIRData_CompileErrInfo err = Assert.Single(cir.DataContainer_CompileErrInfo.List, i => i.InfoType == EComileInfoType.Error);
            Assert.Equal("任务为Include节点，但不存在相应的引用子模块", err.Message);
            Assert.Equal("demoflow", err.FlowName);
            Assert.Equal("main", err.ModulName);
            // The error points at the module object, not at a job.
            Assert.Same(flow.DataContainer_Modul.GetByName("main"), err.DataObject);
        }

        [Fact]
        public void ModulCodeThatDoesNotParseIsReportedAndKeepsTheTree()
        {
            CIRData.CIRData cir = NewCIRData();
            CData_Modul main = LoadFlow(cir, MainXml).DataContainer_Modul.GetByName("main");
            // An unclosed root makes the code unparsable.
            main.XMLString = "<serial><name>root</name>";
            cir.CIRCompile.CompileModulCodeToTree(main);
            Assert.Contains(cir.DataContainer_CompileErrInfo.List, i => i.InfoType == EComileInfoType.Error && i.DataObject == main);
            // The tree from the earlier successful compile is still in place.
            Assert.NotNull(main.DataContainer_Job.GetByName("job1"));
        }

        [Fact]
        public void JobTreeAddMoveAndDeleteRaiseTheirEvents()
        {
            CIRData.CIRData cir = NewCIRData();
            CData_Modul main = LoadFlow(cir, MainXml).DataContainer_Modul.GetByName("main");
            CDataContainer_Job jobs = main.DataContainer_Job;
            List<EventRelationChangedArgs> rel = new List<EventRelationChangedArgs>();
            List<Tuple<object, EventJobFieldValueChangeArgs>> chg = new List<Tuple<object, EventJobFieldValueChangeArgs>>();
            int selected = 0;
            // RelationChanged is sent by the container; JobChanged, checked below, is sent by the
            // job.
            jobs.RelationChanged += (s, e) => { Assert.Same(jobs, s); rel.Add((EventRelationChangedArgs)e); };
            jobs.JobChanged += (s, e) => chg.Add(Tuple.Create(s, (EventJobFieldValueChangeArgs)e));
            jobs.SelectedChange += (s, e) => selected++;
            CTreeListNode<CData_Job> root = jobs.RootNode();
            CTreeListNode<CData_Job> job1 = jobs.TreeList.FindNode(jobs.GetByName("job1"));

            // Add a serial group after job1, then a shell job into it.
            CTreeListNode<CData_Job> s = jobs.Add(job1, EJobInsertWay.Insert_Down, "serial");
            // The new group takes its type's name with 1 appended and lands right after job1,
            // because of Insert_Down.
            Assert.Equal(new[] { "b1", "job1", "serial1", "p", "e1" }, ChildNames(jobs, root));
            Assert.Equal(ERelationChangeFlag.Add, rel[0].RelationChangeFlag);
            Assert.Same(job1, rel[0].FromPos);
            Assert.Same(s, rel[0].ChangeJobTreeNode);
            Assert.Equal(EJobInsertWay.Insert_Down, rel[0].JobInsertWay);
            // Insert_Childs puts the job inside the group. This second add is rel[1], which is not
            // checked.
            CTreeListNode<CData_Job> n = jobs.Add(s, EJobInsertWay.Insert_Childs, "shell");
            Assert.Equal("shell1", n.Data.Name);
            Assert.Equal(EJobNodeAttr.jnaJobNode, n.Data.NodeAttr);
            Assert.Equal("-x", n.Data.Para.value);               // the job type's default para
            // A job's Parent is the job container, not its group.
            Assert.Same(jobs, n.Data.Parent);

            // Move job a before job1, out of the parallel group.
            CTreeListNode<CData_Job> a = jobs.TreeList.FindNode(jobs.GetByName("a"));
            // Insert_Up places a directly before job1, which takes it out of p.
            jobs.MoveTo(a, job1, EJobInsertWay.Insert_Up);
            Assert.Equal(new[] { "b1", "a", "job1", "serial1", "p", "e1" }, ChildNames(jobs, root));
            Assert.Equal(new[] { "b" }, ChildNames(jobs, jobs.TreeList.FindNode(jobs.GetByName("p"))));
            Assert.Same(root, a.Parent);
            // The move is rel[2], after the two adds.
            Assert.Equal(ERelationChangeFlag.Move, rel[2].RelationChangeFlag);
            Assert.Same(a, rel[2].FromPos);
            Assert.Same(job1, rel[2].ToPos);

            // Delete the selected group: its job goes with it and the selection is dropped.
            jobs.SelectedJob = s.Data;
            jobs.Delete(s.Data);
            Assert.Equal(new[] { "b1", "a", "job1", "p", "e1" }, ChildNames(jobs, root));
            Assert.Null(jobs.GetByName("shell1"));
            Assert.Equal(ERelationChangeFlag.Delete, rel[3].RelationChangeFlag);
            Assert.Same(s, rel[3].ChangeJobTreeNode);
            Assert.Null(jobs.SelectedJob);
            // Two SelectedChange events were raised: one when the selection is set and one when
            // Delete drops it. The adds and the move raised none.
            Assert.Equal(2, selected);
            jobs.Delete(null);                                   // nothing selected: no change
            // Two adds, one move and one delete.
            Assert.Equal(4, rel.Count);

            // A rename reaches JobChanged with the job as sender; a name over 60 characters is dropped.
            CData_Job b = jobs.GetByName("b");
            b.Name = "b2";
            // The 61-character name is ignored. Setting "b2" again changes nothing, so it raises
            // no event, and only the first rename is recorded.
            b.Name = new string('n', 61);
            b.Name = "b2";
            Assert.Equal("b2", b.Name);
            var c = Assert.Single(chg);
            Assert.Same(b, c.Item1);
            Assert.Equal(EJobFieldID.Name, c.Item2.JobFieldID);
            Assert.Equal("b", c.Item2.OldValue);
            Assert.Equal("b2", c.Item2.NewValue);

            // The edited tree writes back as code in its new order.
            cir.CIRCompile.CompileModulTreeToCode(main);
            XElement serial = XDocument.Parse(main.XMLString).Root;
            // The written steps follow the edited order, a before job1 and without serial1.
            Assert.Equal(new[] { "b1", "a", "job1", "p", "e1" }, serial.Elements().Where(e => e.HasElements).Select(e => e.Element("name").Value));
        }

        [Fact]
        public void ControlNodeDiagramPlacesServersAndAgentsByLevel()
        {
            // As the Manager's node relation page calls it: EM, two servers, an agent under each.
            CIRData.CIRData cir = NewCIRData();
            List<CData_CtlNode> list = new List<CData_CtlNode>();
            Func<string, ECtlNodeType, CData_CtlNode, CData_CtlNode> node = (name, type, last) =>
            {
                CData_CtlNode c = new CData_CtlNode();
                c.Name = name;
                c.CtlNodeType = type;
                c.LastCtlNode = last;
                list.Add(c);
                return c;
            };
            // The nodes are added as EM, S1, S2, A1, A2, while CtlIDs are given depth-first below.
            CData_CtlNode em = node("EM", ECtlNodeType.cntEM, null);
            CData_CtlNode s1 = node("S1", ECtlNodeType.cntServer, em);
            CData_CtlNode s2 = node("S2", ECtlNodeType.cntServer, em);
            CData_CtlNode a1 = node("A1", ECtlNodeType.cntMAgent, s1);
            CData_CtlNode a2 = node("A2", ECtlNodeType.cntMAgent, s2);
            CIRCompile.MCIRMCalcPos.CalcCtlNodePos(list);

            // Depth-first: each server is followed by its agent before the next server.
            Assert.Equal(new[] { 1, 2, 3, 4, 5 }, new[] { em.CtlID, s1.CtlID, a1.CtlID, s2.CtlID, a2.CtlID });
            // x is the level: EM 0, the servers 1, the agents 2, read here in list order.
            Assert.Equal(new[] { 0, 1, 1, 2, 2 }, list.Select(c => c.Pos.x));
            Assert.True(s1.Pos.y < s2.Pos.y);
            Assert.Equal(s1.Pos.y, a1.Pos.y);
            Assert.Equal(s2.Pos.y, a2.Pos.y);
            // If S1.y is 0 and S2.y is 2, EM.y must be 1.
            Assert.Equal(em.Pos.y * 2, s1.Pos.y + s2.Pos.y);     // EM centred on its servers
        }

        [Fact]
        public void FormatXmlIndentsAndLeavesBrokenTextAlone()
        {
            CIRData.CIRData cir = NewCIRData();
            // Two-space indent per level and CRLF between lines; the leading comment gets its own
            // line.
            string s = cir.CIRCompile.FormatXML("<!--h--><serial><name>r</name><begin><name>b</name></begin></serial>");
            Assert.Equal("<!--h-->\r\n<serial>\r\n  <name>r</name>\r\n  <begin>\r\n    <name>b</name>\r\n  </begin>\r\n</serial>", s);
            // Text that does not parse is returned unchanged.
            Assert.Equal("<serial><name>", cir.CIRCompile.FormatXML("<serial><name>"));
        }

        [Fact]
        public void OstrResourceKeepsItsUsersPerJob()
        {
            CIRData.CIRData cir = NewCIRData();
            LoadFlow(cir, MainXml);
            CDataContainer_OstrInfo ostr = cir.DataContainer_App.GetByName("DEMO").CtlNode.DataContainer_OstrInfo;
            // A null flow and job registers the resource without a user.
            ostr.AddOstr("db", null, null);
            ostr.AddOstr("db", "demoflow", "job1");
            // The repeated user for job1 is not added twice.
            ostr.AddOstr("db", "demoflow", "job1");
            ostr.AddOstr("db", "demoflow", "a");
            // All four calls name "db", so there is one entry.
            CData_OstrInfo db = Assert.Single(ostr.List);
            Assert.Equal(new[] { "job1", "a" }, db.OstrUserList.Select(u => u.JobName));
            // The user's AppName is that of the flow's app, DEMO.
            Assert.Equal("DEMO", db.OstrUserList[0].AppName);
            // Only job1's user is removed; the resource stays.
            ostr.DelUserOstr("db", "demoflow", "job1");
            Assert.Equal(new[] { "a" }, db.OstrUserList.Select(u => u.JobName));
            // DelOstr drops the resource together with its remaining users.
            ostr.DelOstr("db");
            Assert.Empty(ostr.List);
        }
    }
}
