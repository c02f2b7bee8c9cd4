/*
 * Result holder for 1204 with module text. clear() leaves every field unchanged.
 */
using System.Net.Sockets;

using CIRPub;
using CIRData;

namespace CIRComm {
    public class RecvInfo1204 {
        public ERetCode XYM;
        public string retmsg;
        public string moduleinfo;
        public void clear() {
        }
    }
}
