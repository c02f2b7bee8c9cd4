/*
 * Reply holder for function 1201; clear() leaves every field unchanged.
 */
namespace CIRComm
{
    public class RecvInfo1201
    {
        public ERetCode XYM;
        public string retmsg;
        public string flowsinfo;

        public void clear()
        {
        }
    }
}
