namespace CIRComm
{
    /// <summary>
    /// Request record for 2725, deleting one module of a flow.
    /// </summary>
    public class SendInfo2725
    {
        protected int JYM = 2725;                   //交易码
        public int svrid;                           //服务唯一码
        public int appid;                           //应用编号
        public int flowid;                          //流程编号
        public string svrname;                      //服务名称
        public string appname;                      //应用名称
        public string flowname;                     //流程名称
        public string modulname;                    //模块名称
        public string uniqueid;                     //流程唯一码
        public void clear()
        {
            svrname = string.Empty;
            appname = string.Empty;
            flowname = string.Empty;
            modulname = string.Empty;
        }
    }
}
