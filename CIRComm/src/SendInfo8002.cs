namespace CIRComm
{
    /// <summary>
    /// Request body for transaction 8002; clear leaves both fields unchanged.
    /// </summary>
    public class SendInfo8002
    {
        /// <summary>
        /// 对象图标
        /// </summary>
        public int ctlnodeid;
        /// <summary>
        /// 标志
        /// </summary>
        public int flag;

        public void clear()
        {


        }
        /// <summary>
        /// 交易码
        /// </summary>
        protected int JYM = 8002;
    }
}
