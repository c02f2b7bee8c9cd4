/*
 * Request fields for 2701: flow ids and names, old and new names, XML text and two enum kinds.
 * clear() sets the five strings appname, flowname, newname, oldname and xmlinfo to empty, leaving
 * the ids, svrname and both enums.
 */
using System.Net.Sockets;

using CIRPub;
using CIRData;

namespace CIRComm {
    public class SendInfo2701 {
        public int svrid; public int appid;
        public int flowid;
        public string svrname; public string appname;
        public string flowname; public string newname;
        public string oldname; public string xmlinfo;
        public EChangType changetype;
        public EModiType modifytype;
        protected int JYM = 2701;
        public void clear() {
            this.appname = string.Empty; this.flowname = string.Empty;
            this.newname = string.Empty; this.oldname = string.Empty;
            this.xmlinfo = string.Empty;
        }
    }
}
