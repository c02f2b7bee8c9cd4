/*
 * Request fields for 2710, with no flowid. clear() empties svrname, appname and flowname but keeps
 * uniqueid and the ids.
 */
using System.Net.Sockets;

using CIRPub;
using CIRData;

namespace CIRComm {
    public class SendInfo2710 {
        public int svrid; public int appid; 
        public string svrname; public string appname;
        public string flowname; public string uniqueid;
        protected int JYM = 2710;
        public void clear() {
            this.svrname = string.Empty; this.appname = string.Empty;
            this.flowname = string.Empty;
        }
    }
}
