/*
 * Request fields read by Adapter1203. clear() blanks only appname and flowname, leaving the ids,
 * svrname and DataEnvFlag as set.
 */
using System.Net.Sockets;

using CIRPub;
using CIRData;

namespace CIRComm {
    public class SendInfo1203 {
        public int svrid; public int appid; public int flowid; 
        public string svrname;
        public string appname;
        public string flowname;
        public EDataEnvFlag DataEnvFlag;
        protected int JYM = 1203;
        public void clear() {
            this.appname = "";this.flowname = "";
        }
    }
}
