/*
 * Application class for the designer. On startup it seeds a working task folder from a bundled
 * demo folder and hands the App to the static Global; on exit it asks any help processes that are
 * still running to close. All paths are built from the current working directory, not the
 * executable's folder, so starting the program from another directory changes where files are read
 * and written. CopyJobNodePicture copies image files from each usertmp folder into the matching
 * userdefine folder, overwriting files that have the same name.
 */
using CIRComm;
using CIRData;
using System.Windows;
using System.IO;
using CIRPub;

namespace Designer
{
    public partial class App : Application
    {
        private void CopyTaskctlDemoFile()
        {
            string sourceFilePath = null;
            string desFilePath=null;
            // Example: with a working directory of C:\app, the source is C:\app\taskctldemo\ and
            // the target is C:\app\taskctl\, which is the same folder Global.EnvPath names.
            sourceFilePath = Directory.GetCurrentDirectory() + "\\taskctldemo\\";            
            desFilePath = Directory.GetCurrentDirectory() + "\\taskctl\\";
            
            // The copy runs only when the target folder is missing, so an existing taskctl folder
            // is never refreshed from the demo.
            if (!Directory.Exists(desFilePath))
            {
                CIRCopyDirectory.CopyDirectory(sourceFilePath, desFilePath);     
            }           
        }
        
        //安装用户自定义节点关系流程图示
        private void CopyJobNodePicture()
        {
            string targetPath = Directory.GetCurrentDirectory();
            string destinationPath=null;
            string sourcePath=null;
            string tempPath=null;
            string[] tempFiles = new string[50];

            //Relation
            sourcePath = targetPath+"\\Image\\Image\\JobNode\\Relation\\userdefine\\";
            tempPath = targetPath + "\\Image\\Image\\JobNode\\Relation\\usertmp\\";
            // Directory.GetFiles returns a new array that replaces the preallocated one. It lists
            // only files directly inside usertmp, not in subfolders, and throws if the folder does
            // not exist.
            tempFiles = Directory.GetFiles(tempPath);

            for (int i = 0; i < tempFiles.Length; i++)
            {
                destinationPath = sourcePath+Path.GetFileName(tempFiles[i]);
                // Overwrite is true, so a file of the same name in userdefine is replaced. A
                // failure on one file is swallowed and the loop moves on to the next file.
                try
                {
                    File.Copy(tempFiles[i], destinationPath, true);
                }
                catch
                {                   
                }
            }

            //Tree
            sourcePath = targetPath + "\\Image\\Image\\JobNode\\Tree\\userdefine\\";
            tempPath = targetPath + "\\Image\\Image\\JobNode\\Tree\\usertmp\\";
            tempFiles = Directory.GetFiles(tempPath);

            for (int i = 0; i < tempFiles.Length; i++)
            {
                destinationPath = sourcePath + Path.GetFileName(tempFiles[i]);
                try
                {
                    File.Copy(tempFiles[i], destinationPath, true);
                }
                catch
                {                   
                }
            }                  
        }

       protected override void OnStartup(StartupEventArgs e)
       {

           // The demo copy runs before the App is handed to Global.
           CopyTaskctlDemoFile();

            Global.InitApp(this);
        }

        

        protected override void OnExit(ExitEventArgs e)
        {
            #region 关闭帮助进程
            // Each check skips a help process that was never started (null) or has already exited.
            // CloseMainWindow only sends a close request to the process's main window; it neither
            // waits for the process nor forces it to end.
            if (Global.MHelpGuide != null&&!Global.MHelpGuide.HasExited)
            {
                Global.MHelpGuide.CloseMainWindow();
            }
            if (Global.MHelpProcess != null&&!Global.MHelpProcess.HasExited)
            {
                Global.MHelpProcess.CloseMainWindow();
            }
            #endregion

            base.OnExit(e);
        }
    }
}
