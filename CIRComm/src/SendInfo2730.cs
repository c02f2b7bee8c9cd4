using System.Collections.Generic;

namespace CIRComm
{
    /// <summary>
    /// Request record for function 2730. The name filters accept several patterns separated by "~".
    /// count is kept alongside paralist.
    /// </summary>
    public class SendInfo2730
    {
        //交易码
        protected int JYM = 2730;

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
        /// 程序查询使用的条件
        /// 程序名称，模糊查询支持多个程序查询中间使用"~"隔开，
        /// 全部名称为NULL
        /// </summary>
        public string svrname;

        /// <summary>
        /// 工程名称，模糊程序查询支持多个工程查询中间使用"~"隔开，
        /// 全部名称为NULL
        /// </summary>
        public string appname;

        /// <summary>
        /// 流程名称，模糊程序查询支持多个流程查询中间使用"~"隔开，
        /// 全部名称为NULL
        /// </summary>
        public string flowname;

        /// <summary>
        /// 编程人员ID
        /// </summary>
        public string uniqueid;

        //参数个数
        public int count;
        //参数列表
        public List<CIRData.CData_Para> paralist;

        /// <summary>
        /// Only the name filters are reset. count and paralist keep their previous contents.
        /// </summary>
        public void clear()
        {
            svrname = string.Empty;
            appname = string.Empty;
            flowname = string.Empty;
        }
    }
}
