/*
 * Keeps the CIRData reference given at construction; initFlow has an empty body.
 */
using CIRData;

namespace CIRComm
{
    public class InitFlow
    {
        CIRData.CIRData mCIRData;
        public InitFlow(CIRData.CIRData cirdata)
        {
            mCIRData = cirdata;
        }

        public void initFlow()
        {  }
    }
}
