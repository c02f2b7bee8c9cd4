/*
 * Carries the emname and ctlconfxml request fields, with the transaction code fixed at 8001 in
 * JYM.
 */
namespace CIRComm
{
    public class SendInfo8001
    {
        public string emname;
        
        public string ctlconfxml;

        public void clear()
        {


        }
        /// <summary>
        /// 交易码
        /// </summary>
        protected int JYM = 8001;
    }
}
