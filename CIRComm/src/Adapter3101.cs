/*
 * Adapter for function 3101. It sends svrid, appid and flowid from CommInfo.mSendInfo3101 through
 * SocketComm.SetSendMsg. On a zero RetCode it marks CommInfo.mRecvInfo3101 successful and sets its
 * flow state. It relies on SocketComm having finished an exchange before GetRemotoRecvInfo reads
 * RetCode and RetMsg.
 */
using System.Linq;
using System.Text;

namespace CIRComm
{
    public class Adapter3101 : AdapterBase
    {
        /// <summary>
        /// 重写基类的获取远程数据
        /// </summary>
        protected override void  GetRemotoRecvInfo()
        {
            base.GetRemotoRecvInfo();

            if (SocketComm.RetCode == 0)
            {
                // The flow state is set locally to fstRunning when the call succeeds. It is not
                // read from the reply.
                CommInfo.mRecvInfo3101.XYM = ERetCode.success;
                CommInfo.mRecvInfo3101.retmsg = SocketComm.RetMsg;
                CommInfo.mRecvInfo3101.flowstate = CIRData.EFlowState.fstRunning;
            }
            else
            {
                // On failure flowstate is not touched and keeps its previous value.
                CommInfo.mRecvInfo3101.XYM = ERetCode.failed;
                CommInfo.mRecvInfo3101.retmsg = SocketComm.RetMsg;
            }
        }

        /// <summary>
        /// 重写基类的组织向远程发送数据
        /// </summary>
        protected override void SetRemotoSendInfo()
        {
            base.SetRemotoSendInfo();

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append(CommInfo.mSendInfo3101.svrid);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo3101.appid);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo3101.flowid);
            sb.Append("|");
            // The body ends with two separators. For svrid 3, appid 10 and flowid 7 it is
            // "3|10|7||".
            sb.Append("|");

            SocketComm.SetSendMsg(3101, sb.ToString());
        }


        public Adapter3101(ILocalDeal localDeal)
            : base(localDeal)
        {
        }
    }
}
