/*
 * Asks under code 2601 for a count tied to svrid, appid and flowid, and stores the integer from
 * the reply in CommInfo.mRecvInfo2601.countnum.
 */
using System.Linq;
using System.Text;

namespace CIRComm
{
    public class Adapter2601 : AdapterBase
    {
        public Adapter2601(ILocalDeal localDeal) : base(localDeal) { }
        protected override void GetRemotoRecvInfo()
        {
            base.GetRemotoRecvInfo();
            if (SocketComm.RetCode == 0)
            {
                CommInfo.mRecvInfo2601.XYM = ERetCode.success;
                CommInfo.mRecvInfo2601.retmsg = SocketComm.RetMsg;

                int countnum = 0;
                // TryParse leaves countnum at 0 when the first field is missing or not an integer,
                // so a malformed body reads as a count of zero instead of throwing.
                int.TryParse(CIRPub.PubBase.base_GetValue(SocketComm.RecvBody, '|', 1), out countnum);
                CommInfo.mRecvInfo2601.countnum = countnum;
            }
            else
            {
                CommInfo.mRecvInfo2601.XYM = ERetCode.failed;
                CommInfo.mRecvInfo2601.retmsg = SocketComm.RetMsg;
            }
        }

        protected override void SetRemotoSendInfo()
        {
            base.SetRemotoSendInfo();

            // The body is svrid|appid|flowid| with a trailing '|'.
            StringBuilder strb = new StringBuilder();
            strb.Append(CommInfo.mSendInfo2601.svrid);
            strb.Append("|");
            strb.Append(CommInfo.mSendInfo2601.appid);
            strb.Append("|");
            strb.Append(CommInfo.mSendInfo2601.flowid);
            strb.Append("|");
            SocketComm.SetSendMsg(2601, strb.ToString());
        }

    }
}
