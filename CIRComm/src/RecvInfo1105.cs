/*
 * Holds the result of transaction 1105: a return code, a message and a list of JobInfo rows. Each
 * row describes one job with its names, run state, return value, start and end times and two
 * durations.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;

using CIRPub;
using CIRData;

namespace CIRComm {
    public class JobInfo {
        public string srvname;
        public string appname;
        public string flowname;
        public string modulename;
        public int jobid;
        public string jobname;
        public string lastjobname;
        public string jobattr;
        public string jobtype;
        public EJobRunState runstate;
        public int retvalue;
        public DateTime starttime;
        public DateTime endtime;
        public TimeSpan lasttc;
        public TimeSpan avgtc;
        public string jobdesc;
    }
    public class RecvInfo1105 {
        public ERetCode XYM;
        public string retmsg;

        private int count;
        public List<JobInfo> list;
        /// <summary>
        /// Sets list to null rather than emptying it, so readers must check for null. XYM and
        /// retmsg are not reset.
        /// </summary>
        public void clear() {
            count = 0;
            list = null;
        }
    }
}
