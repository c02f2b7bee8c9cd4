namespace CIRComm
{
    public class SendInfo1202
    {
        /// <summary>
        /// 交易码
        /// </summary>
        protected int JYM = 1202;
        /// <summary>
        /// 程序编号
        /// </summary>
        public int svrid;

        /// <summary>
        /// This does nothing, so svrid keeps its last value between requests.
        /// </summary>
        public void clear()
        {
        }
    }
}
