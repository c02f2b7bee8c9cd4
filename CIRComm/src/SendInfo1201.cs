/*
 * Request fields with JYM fixed at 1201; clear() leaves all fields unchanged.
 */
namespace CIRComm
{
    public class SendInfo1201
    {
        protected int JYM = 1201;
        public int svrid;
        public int appid;
        public int flowid;
        public EDataEnvFlag envflag;
        public void clear()
        {
        }
    }
}
