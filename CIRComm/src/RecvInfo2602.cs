/*
 * Result holder for 2602 with flow text. clear() changes no field.
 */
using System.Net.Sockets;

using CIRPub;
using CIRData;

namespace CIRComm {
    public class RecvInfo2602 {
        public ERetCode XYM;
        public string retmsg;
        public string flowinfo;
        public void clear() {
        }
    }
}
