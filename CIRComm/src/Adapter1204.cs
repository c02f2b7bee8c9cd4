/*
 * Sends a module request under code 1204, built from CommInfo.mSendInfo1204, and stores the raw
 * reply body as moduleinfo in CommInfo.mRecvInfo1204. On a nonzero return code, only the failure
 * status and message are recorded.
 */
using System.Linq;
using System.Text;

using CIRPub;
namespace CIRComm
{
    public class Adapter1204 : AdapterBase
    {
        public Adapter1204(ILocalDeal localDeal) : base(localDeal) { }
        protected override void GetRemotoRecvInfo()
        {
            base.GetRemotoRecvInfo();

            if (SocketComm.RetCode == 0)
            {
                CommInfo.mRecvInfo1204.XYM = ERetCode.success;
                // The body is kept unparsed. retmsg is not set on success, so it keeps whatever
                // value it held before.
                CommInfo.mRecvInfo1204.moduleinfo = SocketComm.RecvBody;
            }
            else
            {
                CommInfo.mRecvInfo1204.XYM = ERetCode.failed;
                CommInfo.mRecvInfo1204.retmsg = SocketComm.RetMsg;
            }
        }

        protected override void SetRemotoSendInfo()
        {
            base.SetRemotoSendInfo();
            //环境标志
            int dataenvflag = 0;
            // Same environment mapping as the 1105 request: flowcfg is 1, work is 2, hostory is 3,
            // enterp is 4, and anything else is 0.
            if (CommInfo.mSendInfo1204.DataEnvFlag == EDataEnvFlag.flowcfg) { dataenvflag = 1; }
            else if (CommInfo.mSendInfo1204.DataEnvFlag == EDataEnvFlag.work) { dataenvflag = 2; }
            else if (CommInfo.mSendInfo1204.DataEnvFlag == EDataEnvFlag.hostory) { dataenvflag = 3; }
            else if (CommInfo.mSendInfo1204.DataEnvFlag == EDataEnvFlag.enterp) { dataenvflag = 4; }

            // Field order is svrid|appid|flowid|svrname|appname|flowname|modulename|envflag|, each
            // field followed by '|'.
            StringBuilder strb = new StringBuilder();
            strb.Append(CommInfo.mSendInfo1204.svrid);
            strb.Append("|");
            strb.Append(CommInfo.mSendInfo1204.appid);
            strb.Append("|");
            strb.Append(CommInfo.mSendInfo1204.flowid);
            strb.Append("|");
            strb.Append(CommInfo.mSendInfo1204.svrname);
            strb.Append("|");
            strb.Append(CommInfo.mSendInfo1204.appname);
            strb.Append("|");
            strb.Append(CommInfo.mSendInfo1204.flowname);
            strb.Append("|");
            strb.Append(CommInfo.mSendInfo1204.modulename);
            strb.Append("|");
            strb.Append(dataenvflag);
            strb.Append("|");
            SocketComm.SetSendMsg(1204, strb.ToString());
        }

    }
}
