/*
 * Request fields for 2711, the 2710 set plus flowid. clear() empties the three names and keeps
 * uniqueid and the ids.
 */
using System.Net.Sockets;

using CIRPub;
using CIRData;

namespace CIRComm {
    public class SendInfo2711 {
        public int svrid; public int appid; public int flowid;
        public string svrname; public string appname;
        public string flowname; public string uniqueid;
        protected int JYM = 2711;
        public void clear() {
            this.svrname = string.Empty; this.appname = string.Empty;
            this.flowname = string.Empty;
        }
    }
}
