/*
 * Reply holder for code 8041 carrying a status, a message and a cdkey string; clear() resets none
 * of them.
 */
namespace CIRComm
{
    public class RecvInfo8041
    {
        public ERetCode XYM;                //响应码
        public string retmsg;               //返回信息

        public string cdkey;                //授权文件

        public void clear()
        {
        }
    }
}
