/*
 * Request fields for code 2713. Alongside ids and names, they cover a description, a start module,
 * a maximum job count, a work parameter file name and a subflow indicator.
 */
namespace CIRComm
{
    public class SendInfo2713
    {
        /// <summary>
        /// JYM is protected, so it is readable only within this class and its subclasses.
        /// </summary>
        protected int JYM = 2713;                   //交易码
        public int svrid;                           //服务唯一码
        public int appid;                           //应用名称
        public int flowid;                          //流程编号
        public string svrname;                      //服务名称
        public string appname;                      //应用名称
        public string flowname;                     //流程名称
        public string flowdesc;                     //流程描述    
        public string startmodulname;               //开始模块
        public int maxjob;                          //最大运行数
        public string workdataparaname;             //工作参数文件名
        public int issubflow;                       //是否为子流程
        public string uniqueid;                     //流程唯一码 当存在时优先通过它定位流程
        /// <summary>
        /// Resets only the six string fields that precede uniqueid. The int ids, maxjob, issubflow
        /// and uniqueid keep their values, so a reused instance carries them into the next request.
        /// </summary>
        public void clear()
        {
            svrname = string.Empty;
            appname = string.Empty;
            flowname = string.Empty;
            flowdesc = string.Empty;
            startmodulname = string.Empty;
            workdataparaname = string.Empty;         
        }
    }
}
