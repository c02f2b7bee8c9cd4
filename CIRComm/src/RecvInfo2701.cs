/*
 * Result holder for 2701 carrying a new name and a new flow id. clear() is empty.
 */
using System.Net.Sockets;

using CIRPub;
using CIRData;

namespace CIRComm {
    public class RecvInfo2701 {
        public ERetCode XYM;
        public string retmsg;
        public string newname;
        public int newflowid;
        public void clear() {
        }
    }
}
