namespace CIRComm
{
    /// <summary>
    /// Reply for transaction 8001; clear leaves both fields unchanged.
    /// </summary>
    public class RecvInfo8001
    {
        /// <summary>
        /// 返回代码
        /// </summary>
        public ERetCode XYM;
        /// <summary>
        /// 提示信息
        /// </summary>
        public string retmsg;

        public void clear()
        {
        }
    }
}
