/*
 * Request ids for 2602 only. clear() leaves svrid, appid and flowid untouched.
 */
using System.Net.Sockets;

using CIRPub;
using CIRData;

namespace CIRComm {
    public class SendInfo2602 {
        public int svrid; public int appid; public int flowid;
        protected int JYM = 2602;
        public void clear() {
        }
    }
}
