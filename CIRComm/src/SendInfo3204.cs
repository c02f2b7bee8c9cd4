/*
 * Request fields for 3204 naming a job by id and name, plus a module. clear() changes nothing.
 */
using System.Net.Sockets;

using CIRPub;
using CIRData;

namespace CIRComm {
    public class SendInfo3204 {
        public int svrid; public int appid; public int flowid;
        public int jobid; public string jobname;
        public string modulname;
        protected int JYM = 3204;
        public void clear() {
        }
    }
}
