/*
 * Request for code 8042 carrying a licence string that starts empty and that clear() does not
 * reset.
 */
namespace CIRComm
{
    public class SendInfo8042
    {
        protected int JYM=8042;                     //交易码

        public string licence = string.Empty;       //授权文件

        public void clear()
        {   }
    }
}
