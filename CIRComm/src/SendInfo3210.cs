using CIRData;

namespace CIRComm
{
    /// <summary>
    /// 发送任务服务器处理信息流程
    /// </summary>
    public class SendInfo3210
    {
        /// <summary>
        /// 服务器ID
        /// </summary>
        public int svrid;
        /// <summary>
        /// 应用ID
        /// </summary>
        public int appid;
        /// <summary>
        /// 流程ID
        /// </summary>
        public int flowid;
        /// <summary>
        /// Jobid
        /// </summary>
        public int jobid;
        /// <summary>
        /// JOB名称
        /// </summary>
        public string jobname;
        /// <summary>
        /// 模块名称
        /// </summary>
        public string modulname;

  
        /// <summary>
        /// 清空信息
        /// </summary>
        public void clear()
        {

        }
        /// <summary>
        /// 交易码
        /// </summary>
        protected int JYM=3210;
    }

    /// <summary>
    /// 接收任务服务器处理信息流程
    /// </summary>
    public class RecvInfo3210
    {
        /// <summary>
        /// 结果码
        /// </summary>
        public ERetCode XYM;
        /// <summary>
        /// 返回信息
        /// </summary>
        public string retmsg;
        /// <summary>
        /// 清空信息
        /// </summary>
        public void clear()
        {

        }
    }
}
