namespace CIRComm
{
    /// <summary>
    /// Reply record for 2725. It holds only the outcome and its message.
    /// </summary>
    public class RecvInfo2725
    {
        public ERetCode XYM;                        //响应码
        public string retmsg;                       //返回信息
        public void clear()
        {
        }
    }
}
