/*
 * Request fields for 2712 carrying old and new flow names. clear() empties svrname, appname,
 * newflowname and oldflowname, while the ids and uniqueid are kept.
 */
using System.Net.Sockets;

using CIRPub;
using CIRData;

namespace CIRComm {
    public class SendInfo2712 {
        public int svrid; public int appid; public int flowid;
        public string svrname; public string appname;
        public string newflowname; public string oldflowname;
        public string uniqueid;
        protected int JYM = 2712;
        public void clear() {
            this.svrname = string.Empty; this.appname = string.Empty;
            this.newflowname = string.Empty; this.oldflowname = string.Empty;
        }
    }
}
