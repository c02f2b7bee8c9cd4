/*
 * Result holder for 2710 with the new flow name and id. clear() changes nothing.
 */
using System.Net.Sockets;

using CIRPub;
using CIRData;

namespace CIRComm {
    public class RecvInfo2710 {
        public ERetCode XYM;
        public string retmsg;
        public string newflowname;
        public int newflowid;
        public void clear() {
        }
    }
}
