/*
 * Result code XYM and message retmsg; its clear() method changes neither.
 */
namespace CIRComm
{
    public class RecvInfo3203
    {
        //交易结果码
        public ERetCode XYM;

        /// <summary>
        /// 交易信息
        /// </summary>
        public string retmsg;

        public void clear()
        {
        }
    }
}
