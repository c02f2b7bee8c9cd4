/*
 * Handles request 8030, whose request carries only a system-type code. A successful reply is split
 * into mRecvInfo8030 as an ID, two integer settings, a user name and a trailing configuration
 * string. Unlike the 27xx adapters, SetRemotoSendInfo registers its message before it calls the
 * base version.
 */
using System;
using System.Text;
using CIRPub;

namespace CIRComm
{
    public class Adapter8030 : AdapterBase
    {
        protected override void GetRemotoRecvInfo()
        {
            base.GetRemotoRecvInfo();

            //分解串
            if (SocketComm.RetCode == 0)
            {
                CommInfo.mRecvInfo8030.XYM = ERetCode.success;
                // Field 1 is uniqueid. ctlconf is everything after the position base_GetCharPos
                // reports for the fourth '|', so it may itself contain '|' characters.
                CommInfo.mRecvInfo8030.uniqueid = PubBase.base_GetValue(SocketComm.RecvBody, '|', 1);
                CommInfo.mRecvInfo8030.ctlconf = SocketComm.RecvBody.Substring(PubBase.base_GetCharPos(SocketComm.RecvBody, '|', 4) + 1);
                // softtype and ysdays are assigned only when their field parses as an integer;
                // otherwise they keep their earlier values.
                int nIntVal = -1;
                if(Int32.TryParse(PubBase.base_GetValue(SocketComm.RecvBody, '|', 2), out nIntVal))
                {
                    CommInfo.mRecvInfo8030.softtype = nIntVal;
                }
                if(Int32.TryParse(PubBase.base_GetValue(SocketComm.RecvBody, '|', 3), out nIntVal))
                {
                    CommInfo.mRecvInfo8030.ysdays = nIntVal;
                }
                CommInfo.mRecvInfo8030.username = PubBase.base_GetValue(SocketComm.RecvBody, '|', 4);
                
            }
            else
            {
                CommInfo.mRecvInfo8030.XYM = ERetCode.failed;
                CommInfo.mRecvInfo8030.retmsg = SocketComm.RetMsg;
            }
        }

        protected override void SetRemotoSendInfo()
        {
            StringBuilder sb = new StringBuilder();
            // Manager sends 1, Designer 2 and Monitor 3; any other system type sends only '|'.
            if (CommInfo.mSendInfo8030.systype == CIRData.CIRSysType.Manager)
            {
                sb.Append(1);
            }
            else if (CommInfo.mSendInfo8030.systype == CIRData.CIRSysType.Designer)
            {
                sb.Append(2);
            }
            else if (CommInfo.mSendInfo8030.systype == CIRData.CIRSysType.Monitor)
            {
                sb.Append(3);
            }
            sb.Append("|");
            SocketComm.SetSendMsg(8030, sb.ToString());

            base.SetRemotoSendInfo();
        }

        public Adapter8030(ILocalDeal localDeal)
            : base(localDeal)
        {
        }
    }
}
