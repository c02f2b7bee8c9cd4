/*
 * Request fields for 3206, the same set as 3205. JYM is 3206, and clear() does nothing.
 */
using System.Net.Sockets;

using CIRPub;
using CIRData;

namespace CIRComm {
    public class SendInfo3206 {
        public int svrid; public int appid; public int flowid;
        public int jobid; public string jobname;public string flag;
        public string modulname;
        protected int JYM = 3206;
        public void clear() {
        }
    }
}
