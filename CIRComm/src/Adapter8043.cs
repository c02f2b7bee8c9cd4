/*
 * Sends the fixed body "0|" as transaction 8043. On a zero SocketComm.RetCode it parses eight
 * '|'-separated reply fields into CommInfo.mRecvInfo8043: positions 2 and 8 become dates through
 * PubBase.base_GetSvrDate and the rest become integers. On failure only XYM and retmsg are set.
 */
using System;
using System.Linq;
using System.Text;
using CIRPub;

namespace CIRComm
{
    /// <summary>
    /// 延时权限校验交易适配器
    /// </summary>
    public class Adapter8043:AdapterBase
    {

        /// <summary>
        /// 获得
        /// </summary>
        protected override void GetRemotoRecvInfo()
        {
            base.GetRemotoRecvInfo();
            if (SocketComm.RetCode == 0)
            {
                CommInfo.mRecvInfo8043.XYM = ERetCode.success;
                // retmsg receives the whole raw body, alongside the parsed fields.
                CommInfo.mRecvInfo8043.retmsg = SocketComm.RecvBody;


                int num;
                DateTime time;
                // Each field is stored only when its parse succeeds, and nothing here resets
                // mRecvInfo8043, so a missing or malformed field keeps the value from an earlier
                // call; num and time are reused for every field.
                if(int.TryParse(PubBase.base_GetValue(SocketComm.RecvBody,'|',1),out num))
                CommInfo.mRecvInfo8043.type = num;
                if(PubBase.base_GetSvrDate(PubBase.base_GetValue(SocketComm.RecvBody,'|',2),out time))
                CommInfo.mRecvInfo8043.begindate= time;

                if(int.TryParse(PubBase.base_GetValue(SocketComm.RecvBody,'|',3),out num))
                CommInfo.mRecvInfo8043.years= num;
                if(int.TryParse(PubBase.base_GetValue(SocketComm.RecvBody,'|',4),out num))
                CommInfo.mRecvInfo8043.servnum= num;
                if(int.TryParse(PubBase.base_GetValue(SocketComm.RecvBody,'|',5),out num))
                CommInfo.mRecvInfo8043.magentnum = num;
                if(int.TryParse(PubBase.base_GetValue(SocketComm.RecvBody,'|',6),out num))
                CommInfo.mRecvInfo8043.sagentnum = num;
                if(int.TryParse(PubBase.base_GetValue(SocketComm.RecvBody,'|',7),out num))
                CommInfo.mRecvInfo8043.ysdays = num;
                if(PubBase.base_GetSvrDate(PubBase.base_GetValue(SocketComm.RecvBody,'|',8),out time))
                CommInfo.mRecvInfo8043.enddate= time;

            }
            else
            {
                CommInfo.mRecvInfo8043.XYM = ERetCode.failed;
                CommInfo.mRecvInfo8043.retmsg = SocketComm.RetMsg;
            }
            return;
        }
        /// <summary>
        /// 设置
        /// </summary>
        protected override void SetRemotoSendInfo()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("0");
            sb.Append("|");
            // The body is "0|" on every call; nothing from a send-info object is included.
            SocketComm.SetSendMsg(8043, sb.ToString());
            base.SetRemotoSendInfo();
        }

        public Adapter8043(ILocalDeal localDeal)
            : base(localDeal)
        {

        }
    }
}
