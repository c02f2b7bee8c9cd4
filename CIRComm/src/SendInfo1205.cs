/*
 * Request fields for 1205, named by server, app, flow and group, with no numeric ids. clear() is
 * empty.
 */
using System.Net.Sockets;

using CIRPub;
using CIRData;

namespace CIRComm {
    public class SendInfo1205 {
        public string srvname;
        public string appname;
        public string flowname;
        public string groupname;
        public EDataEnvFlag DataEnvFlag;
        public string bussdate;
        protected int JYM = 1205;
        public void clear() {
        }
    }
}
