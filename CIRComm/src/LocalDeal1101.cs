/*
 * Implements ILocalDeal with an empty run, so handling this code changes no shared state.
 */
using CIRPub;

namespace CIRComm
{
    public class LocalDeal1101 : ILocalDeal
    {
        public void run()
        {
        }
    }
}
