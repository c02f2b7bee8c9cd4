using System.Net.Sockets;

using CIRPub;
using CIRData;

namespace CIRComm {
    /// <summary>
    /// Local handler for 8002. run does nothing and sets no reply fields.
    /// </summary>
    public class LocalDeal8002 : ILocalDeal {

        public void run() {

        }
    }
}
