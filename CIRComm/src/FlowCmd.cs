using System;

namespace CIRComm
{
    /// <summary>
    /// 流程命令
    /// </summary>
    public class FlowCmd
    {           
        /// <summary>
        /// 工程编号
        /// </summary>
        public int appid;
        /// <summary>
        /// 流程编号
        /// </summary>
        public int flowid;
     
        /// <summary>
        /// 工程名字
        /// </summary>
        public string appname;
        /// <summary>
        /// 流程名字
        /// </summary>
        public string flowname;
        /// <summary>
        /// 命令
        /// </summary>
        public EFlowCtlCmd cmd;
        /// <summary>
        /// 状态
        /// </summary>
        public CIRData.EFlowState state;
       /// <summary>
        /// 开始时间
       /// </summary>
        public DateTime starttime;
        /// <summary>
        /// 截止时间
        /// </summary>
        public DateTime endtime;
        
    }
}
