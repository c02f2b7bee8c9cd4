/*
 * Request fields for 2723 with a module name and description. clear() empties svrname, appname,
 * flowname, modulname and moduldesc but keeps uniqueid and the ids.
 */
using System.Net.Sockets;

using CIRPub;
using CIRData;

namespace CIRComm {
    public class SendInfo2723 {
        public int svrid; public int appid; public int flowid;
        public string svrname; public string appname;
        public string flowname; public string modulname;
        public string moduldesc; public string uniqueid;
        protected int JYM = 2723;
        public void clear() {
            this.svrname = string.Empty; this.appname = string.Empty;
            this.flowname = string.Empty; this.modulname = string.Empty;
            this.moduldesc = string.Empty;
        }
    }
}
