/*
 * Reply holder for code 8030 with status, message, machine code, configuration text, software
 * type, run days and customer name. clear() has an empty body, so none of these is reset between
 * uses.
 */
namespace CIRComm
{
    public class RecvInfo8030
    {
        public ERetCode XYM;                              //响应码
        public string retmsg;                             //返回信息

        public string uniqueid;                           //机器唯一码    
        public string ctlconf;                            //系统配置信息    
        public int softtype;                              //软件类型    
        public int ysdays;                                //系统运行日子    
        public string username;                           //客户名称   

        public void clear()
        {
        }
    }
}
