namespace CIRComm
{
    /// <summary>
    /// Request record for function 3104. It identifies the flow by svrid, appid and flowid.
    /// </summary>
    public class SendInfo3104
    {
        /// <summary>
        /// 交易码
        /// </summary>
        protected int JYM = 3104;

        /// <summary>
        /// 程序编号
        /// </summary>
        public int svrid;

        /// <summary>
        /// 工程编号
        /// </summary>
        public int appid;

        /// <summary>
        /// 流程编号
        /// </summary>
        public int flowid;
        public void clear()
        {
        }
    }

    /// <summary>
    /// Reply record for function 3104, which holds the flow's current state.
    /// </summary>
    public class RecvInfo3104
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
        /// 流程实时状态
        /// </summary>
        public CIRData.EFlowState flowstate;

        public void clear()
        {
        }
    }
}
