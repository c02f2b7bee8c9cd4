/*
 * Data holders for exchange 8043. The request has no fields beyond its code, and the response has
 * an outcome, counts, and two nullable dates that stay null until set.
 */
using System;

namespace CIRComm
{
    public class SendInfo8043
    {

        public void clear()
        {
        }
        protected int JYM = 8043;
    }

    public class RecvInfo8043
    {
        public ERetCode XYM;
        public string retmsg;
        public int type;
        public DateTime? begindate;
        public int years;
        public int servnum;
        public int magentnum;
        public int sagentnum;
        public int ysdays;
        public DateTime? enddate;

        public void clear()
        {
        }
    }
}
