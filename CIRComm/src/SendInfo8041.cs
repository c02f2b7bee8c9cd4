/*
 * Request for code 8041 with no fields beyond its protected code; clear() is empty.
 */
namespace CIRComm
{
    public class SendInfo8041
    {
        protected int JYM = 8041;                     //交易码

        public void clear()
        {   }
    }
}
