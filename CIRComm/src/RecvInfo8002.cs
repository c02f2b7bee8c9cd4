/*
 * Holds the reply of transaction 8002: return code, message, a state number and info text.
 */
namespace CIRComm
{
    public class RecvInfo8002
    {
        /// <summary>
        /// 返回代码
        /// </summary>
        public ERetCode XYM;
        /// <summary>
        /// 提示信息
        /// </summary>
        public string retmsg;

        public int state;

        public string info;

        /// <summary>
        /// Empties only retmsg and info; XYM and state keep their values.
        /// </summary>
        public void clear()
        {
            retmsg = string.Empty;
            info = string.Empty;
        }
    }
}
