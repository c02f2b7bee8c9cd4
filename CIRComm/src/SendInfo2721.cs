/*
 * Request fields for 2721 naming a module within a flow. clear() empties svrname, appname,
 * flowname and modulname but not uniqueid or the ids.
 */
using System.Net.Sockets;

using CIRPub;
using CIRData;

namespace CIRComm {
    public class SendInfo2721 {
        public int svrid; public int appid; public int flowid;
        public string svrname; public string appname;
        public string flowname; public string modulname;
        public string uniqueid;
        protected int JYM = 2721;
        public void clear() {
            this.svrname = string.Empty; this.appname = string.Empty;
            this.flowname = string.Empty; this.modulname = string.Empty;
        }
    }
}
