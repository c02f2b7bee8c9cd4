/*
 * Request for code 8030 carrying only the system type; clear() leaves it unchanged.
 */
namespace CIRComm
{
    public class SendInfo8030
    {
        protected int JYM = 8030;                              //交易码
        public CIRData.CIRSysType systype;                     //系统类型

        public void clear()
        {
        }
    }
}
