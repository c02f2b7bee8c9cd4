using System.Collections.Generic;

namespace CIRComm
{
    /// <summary>
    /// 发送请求结构体
    /// </summary>
    public class SendInfo1103
    {
        /// <summary>
        /// 交易码
        /// </summary>
        protected int JYM = 1103;
        /// <summary>
        /// 程序名字
        /// </summary>
        public string svrname;
        /// <summary>
        /// 程序编号
        /// </summary>
        public int svrid;
        /// <summary>
        /// 工程名字
        /// </summary>
        public string appname;
        /// <summary>
        /// 工程编号
        /// </summary>
        public int appid;
        /// <summary>
        /// 流程名字
        /// </summary>
        public string flowname;
        /// <summary>
        /// 流程编号
        /// </summary>
        public int flowid;
        /// <summary>
        /// 数据环境
        /// </summary>
        public EDataEnvFlag dataflag;
        /// <summary>
        /// 初使化方法
        /// </summary>
        public void clear()
        {
            // Only the name strings are reset. svrid, appid, flowid and dataflag keep their
            // previous values.
            svrname = string.Empty;
            appname = string.Empty;
            flowname = string.Empty;
        }
    }
    /// <summary>
    /// 流程信息
    /// </summary>
    public class FlowInfo
    {
        /// <summary>
        /// 流程编号
        /// </summary>
        public int flowid;
        /// <summary>
        /// 流程名称
        /// </summary>
        public string flowname;
        /// <summary>
        /// 事件调度UUID
        /// </summary>
        public string ieventrun;
        /// <summary>
        /// 最大并发作业个数
        /// </summary>
        public string maxjob;
        /// <summary>
        /// 工作日参数名（UUID）
        /// </summary>
        public string workdateparaname;
        /// <summary>
        /// 控制状态
        /// </summary>
        public CIRData.EFlowState ctlstate;
        /// <summary>
        /// 备注
        /// </summary>
        public string remark;
        /// <summary>
        /// 运行批次
        /// </summary>
        public string runningnum;
        /// <summary>
        /// 工程编号
        /// </summary>
        public int appid;
        /// <summary>
        /// 工程名字
        /// </summary>
        public string appname;
    }
    /// <summary>
    /// 接受响应结构题
    /// </summary>
    public class RecvInfo1103
    {
        /// <summary>
        /// 交易结果码
        /// </summary>
        public ERetCode XYM;

        /// <summary>
        /// 交易信息
        /// </summary>
        public string retmsg;
        /// <summary>
        /// 本次返回的条数
        /// </summary>
        private int count;

        /// <summary>
        /// The list stays null after clear() until a reply fills it, so check it for null before
        /// reading.
        /// </summary>
        public List<FlowInfo> list;
        /// <summary>
        /// 初使化方法
        /// </summary>
        public void clear()
        {
            // count is private and is only ever set to zero here.
            count = 0;
            // This sets the list to null rather than emptying it, so earlier reply lists held
            // elsewhere stay as they were.
            list = null;
        }
    }
}
