/*
 * Result holder for 1205 with a JobInfo list. clear() sets list to null but leaves XYM and retmsg.
 */
using System.Collections.Generic;
using System.Net.Sockets;

using CIRPub;
using CIRData;

namespace CIRComm {
    public class RecvInfo1205 {
        public ERetCode XYM;
        public string retmsg;

        private int count;
        public List<JobInfo> list;
        public void clear() {
            count = 0;
            list = null;
        }
    }
}
