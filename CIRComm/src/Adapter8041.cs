/*
 * Handles request 8041. Its request is the fixed text "0|", and a successful reply body is stored
 * whole as cdkey. The message is set before the base SetRemotoSendInfo runs.
 */
using System.Text;
using CIRPub;

namespace CIRComm
{
    public class Adapter8041 : AdapterBase
    {
        protected override void GetRemotoRecvInfo()
        {
            base.GetRemotoRecvInfo();

            //分解串
            if (SocketComm.RetCode == 0)
            {
                CommInfo.mRecvInfo8041.XYM = ERetCode.success;
                // The full body is kept without splitting; on failure cdkey is left as it was.
                CommInfo.mRecvInfo8041.cdkey = SocketComm.RecvBody;
            }
            else
            {
                CommInfo.mRecvInfo8041.XYM = ERetCode.failed;
                CommInfo.mRecvInfo8041.retmsg = SocketComm.RetMsg;
            }
        }

        protected override void SetRemotoSendInfo()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("0|");
            SocketComm.SetSendMsg(8041, sb.ToString());

            base.SetRemotoSendInfo();
        }

        public Adapter8041(ILocalDeal localDeal)
            : base(localDeal)
        {
        }
    }
}
