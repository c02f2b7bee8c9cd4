/*
 * Requests flow information under code 2602 and stores the raw reply body as flowinfo. The return
 * code is mapped to one of four ERetCode values.
 */
using System.Linq;
using System.Text;

namespace CIRComm
{
    public class Adapter2602 : AdapterBase
    {
        public Adapter2602(ILocalDeal localDeal) : base(localDeal) { }
        protected override void GetRemotoRecvInfo()
        {
            base.GetRemotoRecvInfo();
            // Return code 0 is success, 1 is failed and 100 is nodata. Any other value, such as 2
            // or -1, is reported as noloadflow. retmsg is copied in every case.
            if (SocketComm.RetCode == 0)
            {
                CommInfo.mRecvInfo2602.XYM = ERetCode.success;
                CommInfo.mRecvInfo2602.retmsg = SocketComm.RetMsg;
                CommInfo.mRecvInfo2602.flowinfo = SocketComm.RecvBody;
            }
            else if (SocketComm.RetCode == 1) { CommInfo.mRecvInfo2602.XYM = ERetCode.failed; CommInfo.mRecvInfo2602.retmsg = SocketComm.RetMsg; }
            else if (SocketComm.RetCode == 100) { CommInfo.mRecvInfo2602.XYM = ERetCode.nodata; CommInfo.mRecvInfo2602.retmsg = SocketComm.RetMsg; }
            else { CommInfo.mRecvInfo2602.XYM = ERetCode.noloadflow; CommInfo.mRecvInfo2602.retmsg = SocketComm.RetMsg; }
        }

        protected override void SetRemotoSendInfo()
        {
            base.SetRemotoSendInfo();

            // The body is svrid|appid|flowid|.
            StringBuilder strb = new StringBuilder();
            strb.Append(CommInfo.mSendInfo2602.svrid);
            strb.Append("|");
            strb.Append(CommInfo.mSendInfo2602.appid);
            strb.Append("|");
            strb.Append(CommInfo.mSendInfo2602.flowid);
            strb.Append("|");
            SocketComm.SetSendMsg(2602, strb.ToString());
        }

    }
}
