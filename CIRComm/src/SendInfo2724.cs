/*
 * Request fields for code 2724 that identify a flow and a module set, and carry XML text in
 * xmlinfo.
 */
namespace CIRComm
{
    public class SendInfo2724
    {
        protected int JYM = 2724;                   //交易码        
        public int svrid;                           //服务唯一码
        public int appid;                           //应用名称
        public int flowid;                          //流程编号
        public string svrname;                      //服务名称
        public string appname;                      //应用名称
        public string flowname;                     //流程名称
        public string modulname;                    //模块集名称
        public string uniqueid;                     //流程唯一码 当存在时优先通过它定位流程
        public string xmlinfo;                       //XML格式信息
        /// <summary>
        /// Clears svrname, appname, flowname, modulname and xmlinfo. svrid, appid, flowid and
        /// uniqueid are left as they were, so a reused instance keeps them.
        /// </summary>
        public void clear()
        {
            svrname = string.Empty;
            appname = string.Empty;
            flowname = string.Empty;
            modulname = string.Empty;
            xmlinfo = string.Empty;
        }
    }
}
