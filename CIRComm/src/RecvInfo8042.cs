/*
 * Reply holder for code 8042 with only a status and a message; clear() has an empty body.
 */
namespace CIRComm
{
    public class RecvInfo8042
    {
        public ERetCode XYM;            //响应码
        public string retmsg;           //返回信息

        public void clear()
        {   }
    }
}
