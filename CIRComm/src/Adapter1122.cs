/*
 * Adapter for function 1122. SetRemotoSendInfo joins CommInfo.mSendInfo1122 fields with '|' and
 * stores the result through SocketComm.SetSendMsg. After an exchange, GetRemotoRecvInfo reads the
 * reply that SocketComm parsed into CommInfo.mRecvInfo1122. The static CommInfo and SocketComm
 * carry the data, so the send hook must run before SendToSocket and the receive hook after it.
 */
using System.Linq;
using System.Text;


namespace CIRComm
{
    public class Adapter1122 : AdapterBase
    {
        /// <summary>
        /// 重写基类的获取远程数据
        /// </summary>
        protected override void  GetRemotoRecvInfo()
        {
            base.GetRemotoRecvInfo();

            // RetCode is 0 only when a reply was parsed with a zero code. SendToSocket leaves -1
            // on any failed exchange, so that case takes the failure branch.
            if (SocketComm.RetCode == 0)
            {
                CommInfo.mRecvInfo1122.XYM = ERetCode.success;
                // On success only filemsg is filled; retmsg keeps whatever it held before.
                CommInfo.mRecvInfo1122.filemsg = SocketComm.RecvBody;
            }
            else
            {

                CommInfo.mRecvInfo1122.XYM = ERetCode.failed;
                CommInfo.mRecvInfo1122.retmsg = SocketComm.RetMsg;
            }
        }

        /// <summary>
        /// 重写基类的组织向远程发送数据
        /// </summary>
        protected override void SetRemotoSendInfo()
        {
            base.SetRemotoSendInfo();

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append(CommInfo.mSendInfo1122.svrid);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo1122.appid);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo1122.flowid);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo1122.jobid);
            sb.Append("|");
            // The enum is cast to int so that its number, not its name, goes into the body.
            sb.Append((int)CommInfo.mSendInfo1122.dataflag);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo1122.bizdate);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo1122.jobname);
            sb.Append("|");

            SocketComm.SetSendMsg(1122, sb.ToString());
        }


        public Adapter1122(ILocalDeal localDeal)
            : base(localDeal)
        {
        }
        
    }
}
