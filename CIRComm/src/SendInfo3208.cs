/*
 * Request fields for code 3208 identifying a job within a flow, with a string flag and a module
 * set name. clear() has an empty body, so nothing is reset between uses.
 */
namespace CIRComm
{
    public class SendInfo3208
    {
        protected int JYM = 3208;                   //交易码
        public int svrid;                           //服务唯一码
        public int appid;                           //应用名称
        public int flowid;                          //流程编号
        public int jobid;                           //任务唯一编号
        public string jobname;                      //任务名称

        public string flag;                         //操作标志
        public string modulname;                    //模块集名称 当不为空时处理模块集的去向 

        public void clear()
        {
        }
    }
}
