using System;

namespace CIRComm
{
    public static class AdapterType
    {
        /// <summary>
        /// Static and shared across the process; until assigned it holds Local, the zero value.
        /// </summary>
        public static EAdapterType Type;
    }
    
    public enum EAdapterType
    {
        Local = 0, //本机模式
        Remoto = 1 //远程网络模式
    }

    /// <summary>
    /// 变更类型
    /// </summary>
    public enum EChangType
    {
        flowchange = 1, //流程变更
        modulechange = 2 //模块变更
    }

    /// <summary>
    /// 数据环境标志
    /// </summary>
    public enum EDataEnvFlag
    {
        flowcfg = 1,
        work = 2,
        hostory = 3,
        enterp = 4
    }

    /// <summary>
    /// 流程控制命令
    /// </summary>
    public enum EFlowCtlCmd
    {
        start = 1,
        stop = 2,
        pause = 3,
        recovery = 4,
        reset = 5
    }

    /// <summary>
    /// 修改类型
    /// </summary>
    public enum EModiType
    {
        add = 0,
        delete = 1,
        update = 2
    }

    /// <summary>
    /// Enum ERetCode  通讯协议中的返回码
    /// </summary>
    public enum ERetCode
    {
        /// <summary>
        /// These values are the return codes carried in the protocol, so renumbering them changes
        /// what the other side reads.
        /// </summary>
        success = 0,
        failed = 1, //一般性错误
        nodata = 100, //无数据
        noloadflow = 400 //没有装载流程
    }

    /// <summary>
    /// 是否加密
    /// </summary>
    public enum EncryFlag
    {
        /// <summary>
        /// yes is 0, so an unset EncryFlag means encrypted.
        /// </summary>
        yes = 0,
        no = 1
    }

    public interface ILocalDeal
    {
        void run();   
    }
}
