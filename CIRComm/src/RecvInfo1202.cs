namespace CIRComm
{
    public class RecvInfo1202
    {
        
        /// <summary>
        /// 交易信息反回码
        /// </summary>
        public ERetCode XYM;

        /// <summary>
        /// 交易信息
        /// </summary>
        public string retmsg;
        /// <summary>
        /// 流程状态信息
        /// </summary>
        public string flowstateinfo;
        /// <summary>
        /// This does nothing. Earlier reply values stay until the next reply overwrites them.
        /// </summary>
        public void clear()
        {
        }
    }
}
