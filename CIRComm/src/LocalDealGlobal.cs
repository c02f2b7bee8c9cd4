using System.IO;

namespace CIRComm
{
    /// <summary>
    /// 交易全局变量
    /// </summary>
    public static  class LocalDealGlobal
    {
         /// <summary>
        /// 当前交易所使用数据结构
        /// </summary>
        public static CIRData.CIRSysType MCIRSysType;

        /// <summary>
        /// 登录方式
        /// </summary>
        public static CIRData.ELoginType LoginType;

        /// <summary>
        /// 初使化数据结构
        /// </summary>
        /// <param name="mCIRData"></param>
        public static void InitCirData(CIRData.CIRData mCIRData)
        {
            // This replaces the shared static reference. Every later user of
            // LocalDealGlobal.CIRData sees the new object.
            CIRData = mCIRData;
        }
        /// <summary>
        /// 初使化模拟环境类
        /// </summary>
        /// <param name="simulateDataCtl"></param>
        public static void InitSimulateDataCtl(SimulateDataCtl simulateDataCtl)
        {
            // This sets the shared SimulateCtl used by all callers. It stays null until this is
            // called.
            SimulateCtl = simulateDataCtl;
        }
        /// <summary>
        /// 缓存数据交易类
        /// </summary>
        public static CIRData.CIRData CIRData;
        /// <summary>
        /// 本地数据生成类
        /// </summary>
        public static SimulateDataCtl SimulateCtl;
        /// <summary>
        /// 记录环境的目录
        /// </summary>
        public static string EnvPath = Directory.GetCurrentDirectory() + "\\taskctl";

        
        
    }
}
