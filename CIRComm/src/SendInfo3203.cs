namespace CIRComm
{
    /// <summary>
    /// Request record for function 3203. flag is 0 to remove and 1 to add.
    /// </summary>
    public class SendInfo3203
    {
        //交易码
        protected int JYM = 3203;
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
        /// <summary>
        /// 作业编号
        /// </summary>
        public int jobid;
        /// <summary>
        /// 作业名称
        /// </summary>
        public string jobname;
        /// <summary>
        /// 标识是移除（0）还是添加(1)
        /// </summary>
        public int flag;
        /// <summary>
        /// 接口ID
        /// </summary>
        public string modulname;

        /// <summary>
        /// This does nothing, so flag and the other fields carry over to the next call.
        /// </summary>
        public void clear()
        {
        }
    }
}
