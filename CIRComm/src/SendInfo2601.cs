/*
 * Request ids for 2601. JYM is 2601, and clear() is empty.
 */
namespace CIRComm {
    public class SendInfo2601 {
        public int svrid; 
        public int appid; 
        public int flowid;
        protected int JYM = 2601;
        public void clear() {

        }
    }
}
