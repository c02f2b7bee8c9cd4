/*
 * Result holder for 2723 with a code and a message. clear() resets nothing.
 */
using System.Net.Sockets;

using CIRPub;
using CIRData;

namespace CIRComm {
    public class RecvInfo2723 {
        public ERetCode XYM;
        public string retmsg;
        public void clear() {
        }
    }
}
