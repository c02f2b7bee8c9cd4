/*
 * Request fields for 3205: job id and name, a string flag and a module. clear() is empty.
 */
using System.Net.Sockets;

using CIRPub;
using CIRData;

namespace CIRComm {
    public class SendInfo3205 {
        public int svrid; public int appid; public int flowid;
        public int jobid; public string jobname; public string flag;
        public string modulname;
        protected int JYM = 3205;
        public void clear() {
        }
    }
}
