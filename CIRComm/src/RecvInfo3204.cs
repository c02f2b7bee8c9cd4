/*
 * Result holder for 3204. clear() leaves both fields unchanged.
 */
using System.Net.Sockets;

using CIRPub;
using CIRData;

namespace CIRComm {
    public class RecvInfo3204 {
        public ERetCode XYM;
        public string retmsg;
        public void clear() {
        }
    }
}
