/*
 * Result holder for 1203. clear() resets nothing, so fields keep earlier values.
 */
using System.Net.Sockets;

using CIRPub;
using CIRData;

namespace CIRComm {
    public class RecvInfo1203 {
        public ERetCode XYM;
        public string retmsg;
        public string flowinfo;
        public void clear() {
        }
    }
}
