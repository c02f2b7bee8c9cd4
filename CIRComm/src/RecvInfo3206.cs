/*
 * Result holder for 3206. Its empty clear() resets neither field.
 */
using System.Net.Sockets;

using CIRPub;
using CIRData;

namespace CIRComm {
    public class RecvInfo3206 {
        public ERetCode XYM;
        public string retmsg;
        public void clear() {
        }
    }
}
