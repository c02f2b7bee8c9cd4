using WPF.MDI;
using System.Windows;
using System.IO;
using CIRData;


namespace Monitor
{
    /// <summary>
    /// Process-wide state shared by the whole monitor, set once at startup or login.
    /// </summary>
    public static class Global
    {
        #region "程序启动时一次性初始化的对象"

        /// <summary>
        /// Help调用
        /// </summary>
        public static System.Diagnostics.Process MHelpProcess;
        /// <summary>
        /// Help processes kept here so they can be found again later.
        /// </summary>
        public static System.Diagnostics.Process MHelpGuide;

        /// <summary>
        /// UI所在位置
        /// </summary>
        public static MainWindow MainForm;

        /// <summary>
        /// 数据结构体
        /// </summary>
        public static CIRData.CIRData CIRData;


        /// <summary>
        /// Wpf for app
        /// </summary>
        public static App app;

        /// <summary>
        /// 系统类型
        /// </summary>
        public static CIRData.CIRSysType MCIRSysType = CIRSysType.Monitor;
        #endregion

        #region "登陆进来即确定的对象"
        /// <summary>
        /// 登陆用户
        /// </summary>
        public static string LoginUser;

        /// <summary>
        /// 登陆用户密码
        /// </summary>
        public static string LoginPassword;

        /// <summary>
        /// 登陆IP
        /// </summary>
        public static string LoginIP;

        /// <summary>
        /// 登陆端口
        /// </summary>
        public static int LoginPort;

        /// <summary>
        /// 登陆类型
        /// </summary>
        public static ELoginType LoginType;
        #endregion  

        /// <summary>
        /// 数据刷新程序
        /// </summary>
        public static CIRDataRefresher mCIRDataRefresher;

        /// <summary>
        /// 程序运行目录
        /// </summary>
        public static string EnvPath = Directory.GetCurrentDirectory() + "\\taskctl";

        /// <summary>
        /// 版本信息
        /// </summary>
        public static int SoftType = 0;

        /// <summary>
        /// 剩余有效天数
        /// </summary>
        public static int YsDays = 0;

        /// <summary>
        /// 进程的唯一ID
        /// </summary>
        public static string UniqueID;

        #region "初始化"
        /// <summary>
        /// Each Init method just stores its argument; the main window must be set before anything
        /// reads it.
        /// </summary>
        public static void InitApp(App mApp)
        {
            app = mApp;
        }

        public static void InitCirData(CIRData.CIRData mCIRData)
        {
            CIRData = mCIRData;
        }

        public static void InitCore(MainWindow mainform)
        {
            MainForm = mainform;
        }

        public static void InitDataRefresher(CIRDataRefresher cirDataRefresher)
        {
            mCIRDataRefresher = cirDataRefresher;
        }
        #endregion
    }
}
