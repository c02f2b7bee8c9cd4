using System.Linq;
using CIRComm;
using CIRData;
using CIRPub;
using Xunit;
using static CIR.Tests.LocalModeFixture;

namespace CIR.Tests
{
    /// <summary>
    /// The Manager's jobs in local mode, through the transactions and CIRData calls its pages make
    /// (UserControlNodeManager, UserControlNodeRelation, OutputTree/OutputUserControl and
    /// InputUserControl).
    /// </summary>
    public class ManagerJobsTests
    {
        private const string C1 = "0B57E56505C1", C2 = "0B57E56505C2";

        /// <summary>The whole configuration pushed as the pages' UpdateServer does (8001).</summary>
        private static void Push(CIRData.CIRData ui)
        {
            CommInfo.mSendInfo8001.emname = "";
            CommInfo.mSendInfo8001.ctlconfxml = ui.ParCTLConfig.ConvertToXml();
            CIRAdapters.MAdapter8001.Run(false);
            Assert.Equal(ERetCode.success, CommInfo.mRecvInfo8001.XYM);
        }

        /// <summary>The control nodes of the saved configuration, as the next login reads it.</summary>
        private static CDataContainer_CtlNode ReadBack()
        {
            CIRData.CIRData back = NewCIRData();
            back.ParCTLConfig.ConvertFromXML(ReadFile("ctlconf.xml"));
            return back.DataContainer_CtlNode;
        }

        [Fact]
        public void NodeAddEditDeletePushed8001AndReadBack()
        {
            CIRData.CIRData ui = Login(CIRSysType.Manager);
            CDataContainer_CtlNode nodes = ui.DataContainer_CtlNode;
            CData_CtlNode server = nodes.List.Single(c => c.CtlNodeType == ECtlNodeType.cntServer);

            // Add (OnSave in add mode): a new node joins the container before the push.
            CData_CtlNode agent = new CData_CtlNode();
            agent.Port = 9002;
            agent.IP = "127.0.0.1";
            agent.Desc = "agent";
            agent.Name = "MAG1";
            agent.CtlNodeType = ECtlNodeType.cntMAgent;
            agent.LastCtlNode = server;
            agent.State = ECtlNodeState.cnsNotInit;
            nodes.Add(agent);
            Push(ui);
            CData_CtlNode saved = ReadBack().GetByName("MAG1");
            Assert.Equal(ECtlNodeType.cntMAgent, saved.CtlNodeType);
            Assert.Equal("SRV1", saved.LastCtlNode.Name);
            Assert.Equal(9002, saved.Port);

            // Edit (OnSave in edit mode): the node is changed in place.
            agent.IP = "127.0.0.2";
            agent.Port = 9003;
            Push(ui);
            saved = ReadBack().GetByName("MAG1");
            Assert.Equal("127.0.0.2", saved.IP);
            Assert.Equal(9003, saved.Port);

            // Delete (OnDelete): the node leaves the container before the push.
            nodes.List.Remove(agent);
            Push(ui);
            Assert.Null(ReadBack().GetByName("MAG1"));
            Assert.NotNull(ReadBack().GetByName("SRV1"));
        }

        [Fact]
        public void NodeView8010AndStartStop8002AnswerForTheServerNode()
        {
            CIRData.CIRData ui = Login(CIRSysType.Manager);
            CData_CtlNode server = ui.DataContainer_CtlNode.List.Single(c => c.CtlNodeType == ECtlNodeType.cntServer);

            // The relation view asks for every node's status (DrawAllCtlNode).
            CommInfo.mRecvInfo8010.clear();
            CommInfo.mSendInfo8010.currentsvrid = 0;
            CommInfo.mSendInfo8010.svrid = 0;
            CIRAdapters.MAdapter8010.Run(false);
            Assert.Equal(ERetCode.success, CommInfo.mRecvInfo8010.XYM);
            // StartNode/StopNode update the node's status row after a local start or stop.
            Assert.NotNull(CommInfo.mRecvInfo8010.InfoList.SingleOrDefault(s => s.id == server.CtlID));

            foreach (int flag in new[] { 1, 2 })
            {
                CommInfo.mRecvInfo8002.XYM = ERetCode.failed;
                CommInfo.mSendInfo8002.ctlnodeid = server.CtlID;
                CommInfo.mSendInfo8002.flag = flag;
                CIRAdapters.MAdapter8002.Run(false);
                Assert.Equal(ERetCode.success, CommInfo.mRecvInfo8002.XYM);
                Assert.Equal(0, CommInfo.mRecvInfo8002.state);
            }
        }

        /// <summary>
        /// The server's flows as OutputTree loads them (1201 with the monitor flag) and the export
        /// file OutputUserControl writes for them (1201 per flow).
        /// </summary>
        private static string Export(CIRData.CIRData ui)
        {
            CData_CtlNode server = ui.DataContainer_CtlNode.List.Single(c => c.CtlNodeType == ECtlNodeType.cntServer);
            CommInfo.mSendInfo1201.svrid = server.CtlID;
            CommInfo.mSendInfo1201.flowid = 0;
            CommInfo.mSendInfo1201.appid = 0;
            CommInfo.mSendInfo1201.envflag = EDataEnvFlag.work;
            CIRAdapters.MAdapter1201.Run(false);
            Assert.Equal(ERetCode.success, CommInfo.mRecvInfo1201.XYM);
            string tree = CommInfo.mRecvInfo1201.flowsinfo;
            Assert.Null(PubBase.base_GetValue(tree, C1, 2));
            CData_Flow flow = ui.ParFlowFile.ConvertFromXML(PubBase.base_GetValue(PubBase.base_GetValue(tree, C1, 1), C2, 1));
            Assert.Equal(FlowName, flow.FlowName);
            CData_App app = ui.DataContainer_App.GetByName(flow.InitAppName);
            app.DataContainer_Flow.Add(flow);

            CommInfo.mSendInfo1201.svrid = flow.Parent.Parent.CtlNode.CtlID;
            CommInfo.mSendInfo1201.flowid = flow.FlowID;
            CommInfo.mSendInfo1201.appid = flow.Parent.Parent.AppID;
            CommInfo.mSendInfo1201.envflag = EDataEnvFlag.flowcfg;
            CIRAdapters.MAdapter1201.Run(false);
            Assert.Equal(ERetCode.success, CommInfo.mRecvInfo1201.XYM);
            return CommInfo.mRecvInfo1201.flowsinfo;
        }

        [Fact]
        public void ExportWithTheMonitorFlagWritesTheServersFlow()
        {
            CIRData.CIRData ui = Login(CIRSysType.Manager);

            string file = Export(ui);

            string section = PubBase.base_GetValue(file, C1, 1);
            Assert.Null(PubBase.base_GetValue(file, C1, 2));
            Assert.Equal(DemoText("DEMO\\flow0001\\flowinfo.fxm"), PubBase.base_GetValue(section, C2, 1));
            Assert.Contains(DemoText("DEMO\\flow0001\\main.mxm"), PubBase.base_GetValue(section, C2, 2));
        }

        [Fact]
        public void ImportedFlow2750GetsANewIdAndCompiles2601()
        {
            CIRData.CIRData ui = Login(CIRSysType.Manager);
            CData_CtlNode server = ui.DataContainer_CtlNode.List.Single(c => c.CtlNodeType == ECtlNodeType.cntServer);
            // An exported file whose flow carries a name the server does not hold yet.
            string file = Export(ui).Replace("<flowname>" + FlowName + "</flowname>", "<flowname>importflow</flowname>");

            // GetFlowInfoList, then the import and compile passes of the worker.
            string section = PubBase.base_GetValue(file, C1, 1);
            CData_Flow flow = ui.ParFlowFile.ConvertFromXML(PubBase.base_GetValue(section, C2, 1));
            Assert.Equal("importflow", flow.FlowName);
            CommInfo.mSendInfo2750.svrid = server.CtlID;
            CommInfo.mSendInfo2750.flowinfo = section;
            CIRAdapters.MAdapter2750.Run(false);
            Assert.Equal(ERetCode.success, CommInfo.mRecvInfo2750.XYM);
            flow.FlowID = CommInfo.mRecvInfo2750.flowid;
            Assert.Equal(2, flow.FlowID);
            Assert.Equal(AppID, CommInfo.mRecvInfo2750.appid);
            CData_Flow stored = NewCIRData().ParFlowFile.ConvertFromXML(ReadFile("DEMO\\flow0002\\flowinfo.fxm"));
            Assert.Equal("importflow", stored.FlowName);
            Assert.Equal(DemoText("DEMO\\flow0001\\main.mxm"), ReadFile("DEMO\\flow0002\\main.mxm"));

            CommInfo.mRecvInfo2601.XYM = ERetCode.failed;
            CommInfo.mSendInfo2601.svrid = server.CtlID;
            CommInfo.mSendInfo2601.appid = CommInfo.mRecvInfo2750.appid;
            CommInfo.mSendInfo2601.flowid = flow.FlowID;
            CIRAdapters.MAdapter2601.Run(false);
            Assert.Equal(ERetCode.success, CommInfo.mRecvInfo2601.XYM);
        }
    }
}
