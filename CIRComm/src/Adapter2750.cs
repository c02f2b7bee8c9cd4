/*
 * Adapter for function 2750. It sends svrid and flowinfo from CommInfo.mSendInfo2750 through
 * SocketComm.SetSendMsg. On a zero RetCode it fills CommInfo.mRecvInfo2750 with appid and flowid
 * taken from the reply body. It needs SocketComm to hold a parsed reply before GetRemotoRecvInfo
 * runs.
 */
using System.Linq;
using System.Text;

namespace CIRComm
{
    /// <summary>
    /// 所有功能的调用均返回流程信息
    /// </summary>
    public class Adapter2750 : AdapterBase
    {
        /// <summary>
        /// 重写基类的获取远程数据
        /// </summary>
        protected override void GetRemotoRecvInfo()
        {
            base.GetRemotoRecvInfo();

            if (SocketComm.RetCode == 0)
            {
                CommInfo.mRecvInfo2750.XYM = ERetCode.success;
                CommInfo.mRecvInfo2750.retmsg = SocketComm.RetMsg;
                // appid and flowid are the base_GetValue results for positions 1 and 2 of the
                // body. int.Parse throws on non-numeric text, and nothing here catches it.
                CommInfo.mRecvInfo2750.appid = int.Parse(CIRPub.PubBase.base_GetValue(SocketComm.RecvBody, '|', 1));
                CommInfo.mRecvInfo2750.flowid = int.Parse(CIRPub.PubBase.base_GetValue(SocketComm.RecvBody, '|', 2));
            }
            else
            {
                CommInfo.mRecvInfo2750.XYM = ERetCode.failed;
                CommInfo.mRecvInfo2750.retmsg = SocketComm.RetMsg;
            }
        }

        /// <summary>
        /// 重写基类的组织向远程发送数据
        /// </summary>
        protected override void SetRemotoSendInfo()
        {
            base.SetRemotoSendInfo();

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append(CommInfo.mSendInfo2750.svrid);
            sb.Append("|");
            // flowinfo is appended as given, with no escaping of '|'.
            sb.Append(CommInfo.mSendInfo2750.flowinfo);

            SocketComm.SetSendMsg(2750, sb.ToString());
        }


        public Adapter2750(ILocalDeal localDeal)
            : base(localDeal)
        {
        }
    }
}
