/*
 * Seeds a taskctl working folder from the bundled taskctldemo folder at startup, then hands
 * start-up to Global.InitApp. On exit it asks a still-running help process to close before normal
 * shutdown.
 */
using System.Windows;
using CIRComm;
using CIRPub;
using CIRData;
using System.IO;
using LoadingControl.Control;


namespace Manager
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App : Application
    {
        private void CopyTaskctlDemoFile()
        {
            string SourcePath = null;
            string DestinationPath = null;

            SourcePath = Directory.GetCurrentDirectory() + "\\taskctldemo\\";

            DestinationPath = Directory.GetCurrentDirectory() + "\\taskctl\\";


            // Copies only when taskctl is absent, so a folder left by an earlier run is kept as
            // is.
            if (!Directory.Exists(DestinationPath))
            {
                CIRCopyDirectory.CopyDirectory(SourcePath, DestinationPath);
            } 


        }
        protected override void OnStartup(StartupEventArgs e)
        {
            CopyTaskctlDemoFile();

            Global.InitApp(this);
        }

        protected override void OnExit(ExitEventArgs e)
        { 
            if (Global.MHelpProcess != null && !Global.MHelpProcess.HasExited)
            {
                Global.MHelpProcess.CloseMainWindow();
            }

            base.OnExit(e);
        }
    }
}
