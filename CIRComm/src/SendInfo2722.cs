/*
 * Request fields for 2722 with old and new module names. clear() empties svrname, appname,
 * flowname, newmodulname and oldmodulname, leaving uniqueid and the three ids unchanged.
 */
using System.Net.Sockets;

using CIRPub;
using CIRData;

namespace CIRComm {
    public class SendInfo2722 {
        public int svrid; public int appid; public int flowid;
        public string svrname; public string appname;
        public string flowname; public string newmodulname;
        public string oldmodulname; public string uniqueid;
        protected int JYM = 2722;
        public void clear() {
            this.svrname = string.Empty; this.appname = string.Empty;
            this.flowname = string.Empty; this.newmodulname = string.Empty;
            this.oldmodulname = string.Empty;
        }
    }
}
