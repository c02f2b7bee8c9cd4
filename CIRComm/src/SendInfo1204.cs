/*
 * Request fields for 1204, adding modulename to the 1203 set. clear() blanks only appname and
 * flowname, not svrname or modulename.
 */
using System.Net.Sockets;

using CIRPub;
using CIRData;

namespace CIRComm {
    public class SendInfo1204 {
        public int svrid; public int appid; public int flowid; 
        public string svrname;
        public string appname;
        public string flowname;
        public string modulename;
        public EDataEnvFlag DataEnvFlag;
        protected int JYM = 1204;
        public void clear() {
            this.appname = "";this.flowname = "";
        }
    }
}
