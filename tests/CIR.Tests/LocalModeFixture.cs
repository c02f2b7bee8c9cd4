using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using CIRComm;
using CIRData;
using Xunit;

// LocalDealGlobal, LocalIOControl, CommInfo and the adapters are static: tests that use them must
// not run at the same time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CIR.Tests
{
    /// <summary>
    /// Local mode on the shipped demo data (taskctldemo), shared by every test that runs
    /// transactions locally.
    /// <para>LocalIOControl copies LocalDealGlobal.EnvPath once, when it is first touched, so one
    /// EnvPath serves the whole run: a module initializer sets it to a temporary folder before any
    /// test runs. The code joins its paths with backslashes; on Linux such a path is one file name
    /// in that folder, so files are laid out and read back at the very path strings the code
    /// builds (<see cref="PathOf"/>).</para>
    /// </summary>
    public static class LocalModeFixture
    {
        /// <summary>The demo's server control node (the one 1201/1202 ask for).</summary>
        public const int ServerID = 2;
        public const int AppID = 1;
        public const string AppName = "DEMO";
        public const int FlowID = 1;
        public const string FlowName = "demoflow";

        /// <summary>Temporary folder holding the working files of the run.</summary>
        public static readonly string Root =
            Path.Combine(Path.GetTempPath(), "cir-localmode-" + Environment.ProcessId);

        /// <summary>The value of LocalDealGlobal.EnvPath for the whole run.</summary>
        public static readonly string EnvPath = Path.Combine(Root, "work");

        [ModuleInitializer]
        internal static void SetEnvPath()
        {
            LocalDealGlobal.EnvPath = EnvPath;
            AppDomain.CurrentDomain.ProcessExit += (s, e) =>
            {
                try { Directory.Delete(Root, true); } catch (IOException) { }
            };
        }

        /// <summary>The repository's taskctldemo folder.</summary>
        public static string DemoDir
        {
            get
            {
                DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory);
                while (dir != null && !Directory.Exists(Path.Combine(dir.FullName, "taskctldemo")))
                {
                    dir = dir.Parent;
                }
                if (dir == null)
                {
                    throw new DirectoryNotFoundException("taskctldemo not found above " + AppContext.BaseDirectory);
                }
                return Path.Combine(dir.FullName, "taskctldemo");
            }
        }

        /// <summary>
        /// The path string the code builds for a file of the working folder, e.g.
        /// PathOf("DEMO\\flow0001\\main.mxm").
        /// </summary>
        public static string PathOf(string winRelative)
        {
            return LocalIOControl.etcFileDir + winRelative;
        }

        /// <summary>Text of a working file (null when missing), read as LocalIODeal reads it.</summary>
        public static string ReadFile(string winRelative)
        {
            return LocalIODeal.ReadFile(PathOf(winRelative), EncryFlag.no);
        }

        /// <summary>Text of a file of the shipped demo, e.g. DemoText("DEMO\\flow0001\\main.mxm").</summary>
        public static string DemoText(string winRelative)
        {
            return File.ReadAllText(Path.Combine(DemoDir, winRelative.Replace('\\', Path.DirectorySeparatorChar)));
        }

        /// <summary>
        /// Empties the working folder and copies taskctldemo into it, as the programs copy it to
        /// their working folder at start-up.
        /// </summary>
        public static void LayOutDemo()
        {
            if (Directory.Exists(Root))
            {
                Directory.Delete(Root, true);
            }
            Directory.CreateDirectory(Root);
            string demo = DemoDir;
            CreateDir("");
            foreach (string dir in Directory.GetDirectories(demo, "*", SearchOption.AllDirectories))
            {
                string rel = WinRelative(demo, dir);
                CreateDir(rel + "\\");
                // GetFlowNameList lists the folder "...\DEMO\" and takes, from each "flow*" entry,
                // the 4 characters 5 after its last backslash. On Windows the entry is
                // ...\DEMO\flow0001; here the listing gives ".../work\DEMO\/<name>", so an entry
                // named "flow\flow0001" gives the same "0001".
                string name = Path.GetFileName(dir);
                if (Path.DirectorySeparatorChar != '\\' && name.StartsWith("flow", StringComparison.Ordinal))
                {
                    CreateDir(rel.Substring(0, rel.Length - name.Length) + Path.DirectorySeparatorChar + "flow\\" + name);
                }
            }
            foreach (string file in Directory.GetFiles(demo, "*", SearchOption.AllDirectories))
            {
                File.Copy(file, PathOf(WinRelative(demo, file)));
            }
        }

        private static void CreateDir(string winRelative)
        {
            Directory.CreateDirectory(PathOf(winRelative));
        }

        private static string WinRelative(string root, string path)
        {
            return Path.GetRelativePath(root, path).Replace(Path.DirectorySeparatorChar, '\\');
        }

        /// <summary>
        /// A CIRData as its constructor builds it, except that the built-in job types (include,
        /// flow, nulljob, begin, end) get no icons: their TypeName setter loads WPF pictures, which
        /// cannot load here.
        /// </summary>
        public static CIRData.CIRData NewCIRData()
        {
            BindingFlags f = BindingFlags.NonPublic | BindingFlags.Instance;
            CIRData.CIRData cir = (CIRData.CIRData)RuntimeHelpers.GetUninitializedObject(typeof(CIRData.CIRData));
            CDataContainer_JobType jobtypes = (CDataContainer_JobType)RuntimeHelpers.GetUninitializedObject(typeof(CDataContainer_JobType));
            List<CData_JobType> list = new List<CData_JobType>();
            string[,] builtin = { { "include", "53", "icd" }, { "flow", "52", "flw" }, { "nulljob", "51", "njb" }, { "begin", "54", "beg" }, { "end", "55", "end" } };
            for (int i = 0; i < builtin.GetLength(0); i++)
            {
                CData_JobType t = new CData_JobType();
                typeof(CData_JobType).GetField("mTypeName", f).SetValue(t, builtin[i, 0]);
                t.TypeID = int.Parse(builtin[i, 1]);
                t.JX = builtin[i, 2];
                t.Parent = jobtypes;
                list.Add(t);
            }
            typeof(CDataContainer_JobType).GetField("mList", f).SetValue(jobtypes, list);
            typeof(CDataContainer_JobType).GetField("mOptionState", f).SetValue(jobtypes, EOptionState.ostOpen);
            typeof(CDataContainer_JobType).GetField("mParent", f).SetValue(jobtypes, cir);

            CDataContainer_CtlNode ctlnodes = new CDataContainer_CtlNode(cir);
            SDataContainerJobType.SetCDataContainer(jobtypes);
            CDataContainer_App apps = new CDataContainer_App(cir);
            CDataContainer_CompileErrInfo err = new CDataContainer_CompileErrInfo();
            CData_CompileInfo info = new CData_CompileInfo();
            Set(cir, "mDataContainer_CtlNode", ctlnodes);
            Set(cir, "mDataContainer_JobType", jobtypes);
            Set(cir, "mDataContainer_App", apps);
            Set(cir, "mCDataContainer_CompileErrInfo", err);
            Set(cir, "mCompileInfo", info);
            Set(cir, "mCDataContainer_SearchResult", new CDataContainer_SearchResult());
            Set(cir, "mCIRCompile", new CIRCompile(err, info, jobtypes, ctlnodes));
            Set(cir, "mCIRParCTLConfig", new CIRParCTLConfig(ctlnodes, jobtypes, apps));
            Set(cir, "mCIRParFlowFile", new CIRParFlowFile());
            return cir;
        }

        private static void Set(CIRData.CIRData cir, string field, object value)
        {
            typeof(CIRData.CIRData).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(cir, value);
        }

        /// <summary>
        /// Fresh state, then a local login as the login forms and Welcome do it: the demo laid out
        /// anew (unless freshDemo is false), every CommInfo record new, local adapters,
        /// LocalDealGlobal set, a CIRData for the program and one for the local side with its
        /// SimulateDataCtl, 8030, the program's model filled from the returned control
        /// configuration, then InitSimulateData. The simulator's timer is stopped so that nothing
        /// changes the state behind a test. Returns the program's model (Global.CIRData in the
        /// programs).
        /// </summary>
        public static CIRData.CIRData Login(CIRSysType sysType, bool freshDemo = true)
        {
            StopSimulator();
            if (freshDemo) LayOutDemo();
            ResetCommInfo();

            LocalDealGlobal.LoginType = ELoginType.Local;
            LocalDealGlobal.MCIRSysType = sysType;
            AdapterType.Type = EAdapterType.Local;
            LocalDealGlobal.EnvPath = EnvPath;

            CIRData.CIRData global = NewCIRData();
            CIRData.CIRData local = NewCIRData();
            LocalDealGlobal.InitCirData(local);
            LocalDealGlobal.InitSimulateDataCtl(new SimulateDataCtl(local));
            StopSimulator();

            CommInfo.mSendInfo8030.systype = sysType;
            CIRAdapters.MAdapter8030.Run(false);
            Assert.Equal(ERetCode.success, CommInfo.mRecvInfo8030.XYM);
            global.ParCTLConfig.ConvertFromXML(CommInfo.mRecvInfo8030.ctlconf);

            LocalDealGlobal.SimulateCtl.InitSimulateData();
            return global;
        }

        /// <summary>Stops the timer of the current SimulateDataCtl, if any.</summary>
        public static void StopSimulator()
        {
            if (LocalDealGlobal.SimulateCtl == null)
            {
                return;
            }
            Timer timer = (Timer)typeof(SimulateDataCtl)
                .GetField("SimuTimer", BindingFlags.NonPublic | BindingFlags.Instance)
                .GetValue(LocalDealGlobal.SimulateCtl);
            timer.Dispose();
        }

        /// <summary>
        /// One tick of the simulator, as its timer would run it (queued commands taken up, flows
        /// and jobs advanced).
        /// </summary>
        public static void SimulatorTick()
        {
            typeof(SimulateDataCtl)
                .GetMethod("SimulateDispatch", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(LocalDealGlobal.SimulateCtl, new object[] { LocalDealGlobal.SimulateCtl });
        }

        /// <summary>Puts a new record into every CommInfo request and reply field.</summary>
        public static void ResetCommInfo()
        {
            foreach (FieldInfo field in typeof(CommInfo).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                field.SetValue(null, Activator.CreateInstance(field.FieldType));
            }
        }

        /// <summary>The in-memory flow of the local side (LocalDealGlobal.CIRData).</summary>
        public static CData_Flow LocalFlow(string flowName)
        {
            return LocalDealGlobal.CIRData.GetDataObject_Flow(AppName, flowName);
        }

        /// <summary>A job of the demo flow on the local side.</summary>
        public static CData_Job LocalJob(string modulName, string jobName)
        {
            return LocalFlow(FlowName).DataContainer_Modul.GetByName(modulName).DataContainer_Job.GetByName(jobName);
        }
    }
}
