/*
 * Data holders for exchange 8010. SendInfo8010 carries two server IDs. RecvInfo8010 holds an
 * outcome, a message and a list of C8010 entries, each a flat set of node fields.
 */
using System.Collections.Generic;

namespace CIRComm
{
    public class SendInfo8010
    {
        public int currentsvrid = 0;
        public int svrid = 0;

        /// <summary>
        /// Does nothing, so currentsvrid and svrid keep their values between uses.
        /// </summary>
        public void clear()
        {
        }
        /// <summary>
        /// Protected, so only derived types can read the 8010 code.
        /// </summary>
        protected int JYM = 8010;
    }

    public class RecvInfo8010
    {
        private List<C8010> infoList;
        public string retmsg;
        public ERetCode XYM;
        public List<C8010> InfoList
        {
            get { return infoList; }
            set { infoList = value; }
        }
        /// <summary>
        /// Empties the list but leaves XYM and retmsg as they were. The constructor creates the
        /// list, so a fresh instance can be cleared.
        /// </summary>
        public void clear()
        {
            InfoList.Clear();
        }

        public RecvInfo8010()
        {
            infoList = new List<C8010>();
        }

        public class C8010
        {
            public int id;
            public int svrid;
            public string type;
            public string name;
            public string nodemem;
            public string ip;
            public int port;
            public int runmaxnum;
            public int plugmaxnum;
            public string errdelay;
            public string msgcommlog;
            public string msgscancel;
            public string logsavedays;
            public string vjobflag;
            public string vjobrtime;
            public int lastnode;
            public int nextnode;
            public int state;
            public int currrunnum;
            public string by1;
            public string by2;
        }
    }
}
