namespace CIRComm
{
    /// <summary>
    /// Reply record for function 2720.
    /// </summary>
    public class RecvInfo2720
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
        /// 接口名字
        /// </summary>
        public string modulname;

        /// <summary>
        /// This does nothing, so modulname may still hold an earlier reply's value.
        /// </summary>
        public void clear()
        {
        }
    }
}
