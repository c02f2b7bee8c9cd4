namespace CIRComm
{
    /// <summary>
    /// Request record for function 2720. The name fields accept several patterns separated by "~".
    /// </summary>
    public class SendInfo2720
    {
        /// <summary>
        /// 交易码
        /// </summary>
        protected int JYM = 2720;
        /// <summary>
        /// 程序编号
        /// </summary>
        public int svrid;
        /// <summary>
        /// 工程编号
        /// </summary>
        public int appid;
        /// <summary>
        /// 流程编号
        /// </summary>
        public int flowid;
        /// <summary>
        /// 程序查询使用的条件--（工程名）
        /// 程序名称，模糊查询支持多个程序查询中间使用"~"隔开，
        /// 全部名称为NULL
        /// </summary>
        public string svrname;
        /// <summary>
        /// 程序查询使用的条件--（工程名）
        /// 工程名称，模糊查询支持多个工程查询中间使用"~"隔开，
        /// 全部名称为NULL
        /// </summary>
        public string appname;
        /// <summary>
        /// 程序查询使用的条件--（工程）
        /// 流程名称，模糊查询支持多个流程查询中间使用"~"隔开，
        /// 全部名称为NULL
        /// </summary>
        public string flowname;
        /// <summary>
        /// 程序查询使用的条件--（接口）
        /// 接口名称，模糊查询支持多个接口查询中间使用"~"隔开，
        /// 全部名称为NULL
        /// </summary>
        public string modulname;
        /// <summary>
        /// 编程人员ID
        /// </summary>
        public string uniqueid;

        /// <summary>
        /// The four name filters are reset to empty. Ids and uniqueid keep their values.
        /// </summary>
        public void clear()
        {
            svrname = string.Empty;
            appname = string.Empty;
            flowname = string.Empty;
            modulname = string.Empty;
        }
    }
}
