/*
 * Shows the startup splash and drives data loading from a one-second Windows Forms timer. Each
 * tick advances mCount through fixed steps: local logins build simulated data, then flow lists are
 * pulled from server control nodes and compiled. The last step installs the data refresher, opens
 * MainWindow and closes the splash. The timer stops on that last step and whenever the window
 * closes.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

using CIRResources;
using static CIRResources.SImageManager;
using CIRComm;
using CIRData;

using System.Windows.Media.Effects;
using WPF.MDI;


namespace Monitor
{
    /// <summary>
    /// Welcome.xaml 的交互逻辑
    /// </summary>
    public partial class Welcome : Window
    {
        /// <summary>
        /// A Windows Forms timer raises Tick on the UI thread that started it, so the init steps
        /// can set the loader label directly.
        /// </summary>
        private System.Windows.Forms.Timer mTimer = new System.Windows.Forms.Timer();

        public Welcome()
        {
            InitializeComponent(); //调用底层自动生成代码

            this.DesignerWelcomePicture.Width = 500;
            this.DesignerWelcomePicture.Height = 335;
            this.DesignerWelcomePicture.Source = ImageManager.WelcomePicture(EWelcomePicture.Monitor).Source;

            // With 1000 ms, ticks at about 1, 2 and 3 seconds run Init1, Init2 and the final step,
            // plus the time each step takes.
            mTimer.Interval = 1000;
            mTimer.Tick += this.mTimer_Tick;
            mTimer.Start();
            if(Global.LoginType == ELoginType.Local)
            {
                this.loader.Content = "初始化模拟数据层... ...";
            }
            else
            {
                this.loader.Content = "初始化CIRDATA数据... ...";
            }
        }
        /// <summary>
        /// 结束启动界面
        /// </summary>
        private void EndShowWelcome()
        {
            mTimer.Stop();
            MainWindow mw = new MainWindow();
            mw.Show();
            this.Close();
        }
        /// <summary>
        /// 处理窗口关闭操作
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClosed(EventArgs e)
        {
            // Stops the timer if the splash is closed early. Otherwise ticks would keep running
            // init steps and could still open MainWindow.
            mTimer.Stop();
            base.OnClosed(e);
        }

        private int mCount = 0;  //计数器
        /// <summary>
        /// 初始化数据动作1
        /// </summary>
        private void Init1()
        {
            if (Global.LoginType != ELoginType.Local)
            {
                return;
            }
            // Only local logins build simulated data, on the tick before Init2 reads
            // Global.CIRData.
            CIRComm.LocalDealGlobal.SimulateCtl.InitSimulateData();
            this.loader.Content = "初始化平台信息基本信息... ...";
        }
        /// <summary>
        /// 初始化数据动作2
        /// </summary>
        private void Init2()
        {
            for (int i = 0; i < Global.CIRData.DataContainer_CtlNode.List.Count; i++) 
            {
                CData_CtlNode ctlNode = Global.CIRData.DataContainer_CtlNode.List[i];
                // Flow lists are requested only from nodes of type cntServer. Other node types are
                // skipped.
                if (ctlNode.CtlNodeType != ECtlNodeType.cntServer) //非底层控制中心,跳过
                {
                    continue;
                }
                //底层控制中心取流程列表
                CommInfo.mSendInfo1201.svrid = ctlNode.CtlID;
                // Fills the shared 1201 send buffer to ask this server for its work-environment
                // flows, then runs the adapter and reads the shared receive buffer, in that order.
                CommInfo.mSendInfo1201.envflag = EDataEnvFlag.work;
                CIRAdapters.MAdapter1201.Run();
                // A failed request skips this node, and the remaining servers are still queried.
                if (CommInfo.mRecvInfo1201.XYM != ERetCode.success)
                {
                    continue;
                }
                //解析得到流程列表
                string flowsInfo = CommInfo.mRecvInfo1201.flowsinfo;
                // Entries are fetched by 1-based index until base_GetValue returns null; for a
                // reply with two flows, j takes 1 and 2 and stops at 3.
                int j = 1;
                while (true)
                {
                    string flowInfo = CIRPub.PubBase.base_GetValue(flowsInfo, "0B57E56505C1", j);
                    if (flowInfo == null)
                    {
                        break;
                    }
                    // Each entry has two parts: part 1 is the flow XML, and part 2 is the list of
                    // module name and value pairs.
                    string flowInfoOne = CIRPub.PubBase.base_GetValue(flowInfo, "0B57E56505C2", 1);
                    string flowInfoTwo = CIRPub.PubBase.base_GetValue(flowInfo, "0B57E56505C2", 2);
                    CData_Flow cDataFlow = Global.CIRData.ParFlowFile.ConvertFromXML(flowInfoOne);
                    if (cDataFlow != null)
                    {
                        CData_App cDataApp = Global.CIRData.DataContainer_App.GetByName(cDataFlow.InitAppName);
                        if (cDataApp == null)
                        {
                            // A flow whose initial app is not found is skipped, but the index
                            // still advances.
                            j++;
                            continue;
                        }
                        cDataApp.DataContainer_Flow.Add(cDataFlow);

                        int k = 1;
                        while (true)
                        {
                            string moduleInfo = CIRPub.PubBase.base_GetValue(flowInfoTwo, "0B57E56505C3", k);
                            if (moduleInfo == null)
                            {
                                break;
                            }
                            string modulName = CIRPub.PubBase.base_GetValue(moduleInfo, "0B57E56505C4", 1);
                            string modulValue = CIRPub.PubBase.base_GetValue(moduleInfo, "0B57E56505C4", 2);
                            if (modulName != null && modulValue != null)
                            {
                                // Modules are matched by name among those the flow XML already
                                // defined, and names not found are ignored. A name listed twice
                                // has its XML overwritten and is compiled again.
                                CData_Modul mod = cDataFlow.DataContainer_Modul.GetByName(modulName);
                                if (mod != null)
                                {
                                    // XMLString is set before the module is compiled to its tree,
                                    // and CompileFlow runs only after the whole module list is
                                    // processed.
                                    mod.XMLString = modulValue;
                                    Global.CIRData.CIRCompile.CompileModulCodeToTree(mod); //正式生成模块树
                                }
                            }
                            k++;
                        }
                        //编译流程
                        Global.CIRData.CIRCompile.CompileFlow(cDataFlow);
                    }
                    j++;
                }
            }

            this.loader.Content = "准备进入主页面... ...";
        }


        void mTimer_Tick(object sender, EventArgs e)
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
                CIRDataRefresher cdr = new CIRDataRefresher();
                Global.InitDataRefresher(cdr);

                EndShowWelcome();
            }
            mCount++;
        }
    }
}
