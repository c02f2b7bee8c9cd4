using System.IO;
using System.Windows;
using CIRPub;

namespace Monitor
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Seeds the working folder: copies taskctldemo to Global.EnvPath when that folder does not
        /// exist yet, so earlier changes are kept.
        /// </summary>
        private void CopyTaskctlDemoFile()
        {
            string sourcePath = Directory.GetCurrentDirectory() + "\\taskctldemo\\";
            string destinationPath = Global.EnvPath + "\\";

            if (!Directory.Exists(destinationPath))
            {
                CIRCopyDirectory.CopyDirectory(sourcePath, destinationPath);
            }
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            CopyTaskctlDemoFile();

            Global.InitApp(this);

            base.OnStartup(e);
        }

        protected override void OnExit(ExitEventArgs e)
        {
            // CloseMainWindow only asks each help process to close; it does not kill it.
            if (Global.MHelpGuide != null && !Global.MHelpGuide.HasExited)
            {
                Global.MHelpGuide.CloseMainWindow();
            }
            if (Global.MHelpProcess != null && !Global.MHelpProcess.HasExited)
            {
                Global.MHelpProcess.CloseMainWindow();
            }

            base.OnExit(e);
        }
    }
}
