/*
 * Holds result code XYM and message text; clear() leaves both fields unchanged.
 */
namespace CIRComm
{
    public class RecvInfo2730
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
