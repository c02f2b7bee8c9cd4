/*
 * Result holder for 2722. Its empty clear() keeps earlier values.
 */
using System.Net.Sockets;

using CIRPub;
using CIRData;

namespace CIRComm {
    public class RecvInfo2722 {
        public ERetCode XYM;
        public string retmsg;
        public void clear() {
        }
    }
}
