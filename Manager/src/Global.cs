/*
 * Holds process-wide static state that other classes read directly: login details, shared
 * controls, the main window and the loaded CIRData. InitApp, InitCirData and InitCore only store
 * the reference they are given. They do not check it for null. UserControlNodeManager reads
 * Global.CIRData in its constructor, so InitCirData must have run before that control is created.
 */
using System;
using System.IO;
using System.Diagnostics;
using CIRData;
using CIRComm;


namespace Manager
{
    /// <summary>
    /// 全局对象
    /// </summary>
    public static class Global
    {
        //登陆信息
        public static String LoginUser;
        public static String LoginPassword;
        public static String LoginIP;
        public static Int32 LoginPort;
        public static ELoginType LoginType;
        public static String UniqueID;

        //全局对象
        public static UserControlNodeRelation MNodeRelation;
        public static WELVEMEX.CIRStatusBar MStatusBar;
        public static System.Diagnostics.Process MHelpProcess;
        public static CIRData.CIRSysType MCIRSysType = global::CIRData.CIRSysType.Manager;
        public static int SoftType = 0;
        public static int YsDays = 0;
        /// <summary>
        /// Computed once, when the class is first used, from the working directory at that moment.
        /// A later change of directory does not update it.
        /// </summary>
        public static string EnvPath = System.IO.Directory.GetCurrentDirectory() + "\\taskctl";
        public static MainWindow MainForm;
        public static CIRData.CIRData CIRData;
        
        /// <summary>
        /// 保存应用程序对象的实例
        /// </summary>
        public static App app;

        /// <summary>
        /// 初始化应中程序对象
        /// </summary>
        /// <param name="mApp"></param>
        public static void InitApp(App mApp)
        {
            app = mApp;
        }
 
        /// <summary>
        /// 初始化CIRData
        /// </summary>
        /// <param name="mCIRData"></param>
        public static void InitCirData(CIRData.CIRData mCIRData)
        {
            CIRData = mCIRData;
        }

        /// <summary>
        /// 初始化核心
        /// </summary>
        /// <param name="mainform"></param>
        public static void InitCore(MainWindow mainform)
        {
            MainForm = mainform;
        }


    }//END CLASS
}
