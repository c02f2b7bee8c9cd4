/*
 * Request fields for 1105: flow ids and names, group, environment flag and business date. JYM
 * holds 1105, and clear() resets nothing.
 */
using System.Net.Sockets;

using CIRPub;
using CIRData;

namespace CIRComm {
    public class SendInfo1105 {
        public int svrid; public int appid; public int flowid;
        public string srvname;
        public string appname;
        public string flowname;
        public string groupname;
        public EDataEnvFlag DataEnvFlag;
        public string bussdate;
        protected int JYM = 1105;   
        public void clear() {

        }
    }
}
