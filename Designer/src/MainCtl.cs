using System.Windows.Controls;

using CIRComm;


using CIRData;


using CIRPub;

namespace Designer
{
    /// <summary>
    /// 客户端总控远程调用
    /// </summary>
    public class MainCtl
    {
        /// <summary>
        /// 构造
        /// </summary>
        public MainCtl()
        {

        }

    }
}
