namespace CIRComm
{
    /// <summary>
    /// Request record for function 2741. It carries the ids plus the editor id.
    /// </summary>
    public class SendInfo2741
    {
        //交易码
        protected int JYM = 2741;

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
        /// 编辑人ID
        /// </summary>
        public string uniqueid;

        /// <summary>
        /// This does nothing, so every field keeps its value between requests.
        /// </summary>
        public void clear()
        {
        }
    }
}
