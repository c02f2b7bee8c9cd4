/*
 * Splash window that loads the designer's data in steps driven by a 500 ms timer and then opens
 * MainWindow. The first tick sets up simulated data for a local login. The second asks each server
 * node for its flows through the 1201 adapter, then parses each flow and its module code into its
 * app and compiles them. The third tick opens the main window and closes the splash, and the
 * loader label names the step that comes next.
 */
using CIRData;
using CIRPub;
using CIRComm;
using System;
using System.Collections.Generic;
using System.Windows;
using CIRResources;
using static CIRResources.SImageManager;
using WELVEMEX;
using System.Windows.Forms;

namespace Designer
{
    public partial class Welcome : Window
    {
        System.Windows.Forms.Timer mTimer = new System.Windows.Forms.Timer();
        public Welcome()
        {
            InitializeComponent();

            DesignerWelcomePicture.Width = 500;
            DesignerWelcomePicture.Height = 335;

            DesignerWelcomePicture.Source =ImageManager.WelcomePicture(EWelcomePicture.Designer).Source;

            // Each step runs in its own tick, so control goes back to the message loop and the
            // label text set by one step can be drawn before the next step starts.
            mTimer.Interval = 500;
            mTimer.Tick += new EventHandler(mTimer_Tick);
            mTimer.Start();

            if (Global.LoginType == ELoginType.Local)
            {
                loader.Content = "初始化模拟数据层... ...";
            }
            else
            {
                loader.Content = "初始化CIRDATA数据... ...";
            }
        }

      

        private void EndShowWelcome()
        {
            // The timer is stopped before MainWindow is created so that no further tick reaches
            // this handler. OnClosed stops it as well, which covers the window being closed in
            // some other way.
            mTimer.Stop();
            MainWindow mainWindow = new MainWindow();
            mainWindow.Show();
            this.Close();
        }

        protected override void OnClosed(EventArgs e)
        {
            mTimer.Stop();
            base.OnClosed(e);
        }

        /// <summary>
        /// Only a local login needs simulated data. Otherwise this step does nothing and the label
        /// keeps its initial text.
        /// </summary>
        private void Init1()
        {
            if (Global.LoginType != ELoginType.Local)
            {
                return;
            }

            CIRComm.LocalDealGlobal.SimulateCtl.InitSimulateData();

            loader.Content = "初始化平台信息基本信息... ...";
        }

        private void Init2()
        {
            // Only server control nodes are queried, each with flow and app ids of 0 and the
            // flowcfg environment flag.
            for (int i = 0; i < Global.CIRData.DataContainer_CtlNode.List.Count; i++)
            {
                CData_CtlNode data = Global.CIRData.DataContainer_CtlNode.List[i];
                if (data.CtlNodeType == ECtlNodeType.cntServer)
                {
                    CommInfo.mSendInfo1201.svrid = data.CtlID;
                    CommInfo.mSendInfo1201.flowid = 0;
                    CommInfo.mSendInfo1201.appid = 0;
                    CommInfo.mSendInfo1201.envflag = EDataEnvFlag.flowcfg;
                    CIRAdapters.MAdapter1201.Run();

                    // A failed reply skips that server without any message.
                    if (CommInfo.mRecvInfo1201.XYM == ERetCode.success)
                    {
                        string s = CommInfo.mRecvInfo1201.flowsinfo;
                        // Flows are read by 1-based index until base_GetValue returns null, and
                        // each flow splits into its XML (field 1) and its module code list (field
                        // 2). A flow whose XML does not parse is skipped, but count2 still moves
                        // on.
                        int count2 = 1;
                        while (true)
                        {
                            string flow = PubBase.base_GetValue(s, "0B57E56505C1", count2);
                            if (flow == null)
                            {
                                break;
                            }

                            string xml = PubBase.base_GetValue(flow, "0B57E56505C2", 1);
                            string codes = PubBase.base_GetValue(flow, "0B57E56505C2", 2);

                            CData_Flow flowData = Global.CIRData.ParFlowFile.ConvertFromXML(xml);
                            if (flowData != null)
                            {
                                CData_App appData = Global.CIRData.DataContainer_App.GetByName(flowData.InitAppName);
                                if (appData == null)
                                {
                                    // A flow whose app is unknown is skipped, but the index
                                    // still advances.
                                    count2++;
                                    continue;
                                }
                                appData.DataContainer_Flow.Add(flowData);

                                // Same module code loop as in flow check-out: entries missing a
                                // name or code are skipped, unknown module names are ignored, and
                                // the flow is compiled after its modules.
                                int count3 = 1;
                                while (true)
                                {
                                    string code = PubBase.base_GetValue(codes, "0B57E56505C3", count3);
                                    if (code == null)
                                    {
                                        break;
                                    }

                                    string modulName = PubBase.base_GetValue(code, "0B57E56505C4", 1);
                                    string modulstr = PubBase.base_GetValue(code, "0B57E56505C4", 2);
                                    if (modulName == null || modulstr == null)
                                    {
                                        count3++;
                                        continue;
                                    }
                                    CData_Modul md = flowData.DataContainer_Modul.GetByName(modulName);
                                    if (md != null)
                                    {
                                        md.XMLString = modulstr;
                                        Global.CIRData.CIRCompile.CompileModulCodeToTree(md);
                                    }
                                    count3++;
                                }
                                Global.CIRData.CIRCompile.CompileFlow(flowData);
                            }
                            count2++;
                        }
                    }
                }

            }

            loader.Content = "准备进入主页面... ...";
        }

        int mCount = 0;
        /// <summary>
        /// When mCount is 0 the tick runs Init1, when it is 1 it runs Init2, and any later tick
        /// ends the splash. With the 500 ms interval, these start about 0.5 s, 1 s and 1.5 s after
        /// startup, plus the time Init2 takes.
        /// </summary>
        private void mTimer_Tick(object sender, EventArgs e)
        {
            if (mCount == 0)
            {
                Init1();
            }
            else if (mCount == 1)
            {
                Init2();
            }
            else if (mCount > 1)
            {
                EndShowWelcome();
            }

            mCount++;
        }
    }
}
