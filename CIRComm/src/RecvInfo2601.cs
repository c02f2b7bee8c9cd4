/*
 * Result holder for 2601 with a count. clear() changes nothing.
 */
using CIRPub;
using CIRData;

namespace CIRComm {
    public class RecvInfo2601 {
        public ERetCode XYM;
        public string retmsg;

        public int countnum;
        public void clear() {

        }
    }
}
