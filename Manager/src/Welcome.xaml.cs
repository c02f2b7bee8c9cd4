/*
 * Splash window that shows the Manager welcome picture and runs start-up in steps on a 500 ms
 * timer, updating the loader label as it goes. It then opens MainWindow and closes itself, with
 * mCount ordering the steps.
 */
using System;
using System.Windows;
using WELVEMEX;
using System.Windows.Controls;

namespace Manager
{
    /// <summary>
    /// Welcome.xaml 的交互逻辑
    /// </summary>
    public partial class Welcome : System.Windows.Window
    {
        public Welcome()
        {
            InitializeComponent();

            this.DesignerWelcomePicture.Width = 500;
            this.DesignerWelcomePicture.Height = 335;

            this.DesignerWelcomePicture.Source = (CIRResources.SImageManager.ImageManager.WelcomePicture(CIRResources.EWelcomePicture.Manager)).Source;

            mTimer.Interval = 500;
            mTimer.Tick += new System.EventHandler(this.mTimer_Tick);
            mTimer.Start();

            if (Global.LoginType == CIRData.ELoginType.Local)
            {
                loader.Content = "初始化模拟数据层... ...";
            }
            else
            {   
                loader.Content = "初始化CIRDATA数据... ...";
            }
        }

        System.Windows.Forms.Timer mTimer = new System.Windows.Forms.Timer();
        int mCount = 0;

        /// <summary>
        /// Tick 0 runs Init1, tick 1 runs Init2 and tick 2 ends the splash, so MainWindow appears
        /// about 1.5 s after the timer starts.
        /// </summary>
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
                EndShowWelcome();
            }

            mCount++;
        }

        void EndShowWelcome()
        {
            mTimer.Stop();

            MainWindow win = new MainWindow();

            win.Show();

            this.Close();
        }

        protected override void OnClosed(EventArgs e)
        {
            // Stopping here too keeps a later tick from opening MainWindow if the splash is closed
            // some other way.
            mTimer.Stop();
            base.OnClosed(e);
        }

        private void Init1()
        {

            // Simulated data is loaded only for local login; other login types do nothing in this
            // step.
            if (Global.LoginType == CIRData.ELoginType.Local)
            {
                CIRComm.LocalDealGlobal.SimulateCtl.InitSimulateData();
                loader.Content = "初始化平台信息基本信息... ...";
                return; 
            }
        }

        private void Init2()
        {

            loader.Content = "准备进入主页面... ...";
        }
    }
}
