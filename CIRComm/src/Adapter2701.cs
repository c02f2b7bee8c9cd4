/*
 * Connects request 2701 to the socket layer through the shared CommInfo records. SetRemotoSendInfo
 * packs mSendInfo2701 into one '|'-joined message and registers it under code 2701 with
 * SocketComm.SetSendMsg. GetRemotoRecvInfo turns SocketComm's return code, message and body into
 * mRecvInfo2701. Both overrides call their base version first, so any base work comes before the
 * work here.
 */
using System.Text;
using CIRPub;

namespace CIRComm
{
    public class Adapter2701 : AdapterBase
    {
        protected override void GetRemotoRecvInfo()
        {
            base.GetRemotoRecvInfo();

            //分解串
            if (SocketComm.RetCode == 0)
            {
                // A RetCode of zero means success, and then fields 1 and 2 of the '|'-separated
                // body become newname and newflowid. Field 2 must be a decimal integer, because
                // int.Parse throws on anything else. On failure only XYM and retmsg are written,
                // so newname and newflowid keep their earlier values.
                CommInfo.mRecvInfo2701.XYM = ERetCode.success;
                CommInfo.mRecvInfo2701.retmsg = SocketComm.RetMsg;
                CommInfo.mRecvInfo2701.newname =  PubBase.base_GetValue(SocketComm.RecvBody,'|',1);
                CommInfo.mRecvInfo2701.newflowid = int.Parse(PubBase.base_GetValue(SocketComm.RecvBody, '|', 2));
            }
            else
            {
                CommInfo.mRecvInfo2701.XYM = ERetCode.failed;
                CommInfo.mRecvInfo2701.retmsg = SocketComm.RetMsg;
            }
        }

        protected override void SetRemotoSendInfo()
        {
            base.SetRemotoSendInfo();

            // Change type maps flowchange to 1 and modulechange to 2; any other value stays 0.
            int iChangeType = 0;
            if (CommInfo.mSendInfo2701.changetype == EChangType.flowchange)
            {
                iChangeType = 1;
            }
            else if (CommInfo.mSendInfo2701.changetype == EChangType.modulechange)
            {
                iChangeType = 2;
            }

            // Modify type maps add to 0, delete to 1 and update to 2; any other value also stays
            // 0, which is the same code as add.
            int iModifyType = 0;

            if (CommInfo.mSendInfo2701.modifytype == EModiType.add)
            {
                iModifyType = 0;
            }
            else if (CommInfo.mSendInfo2701.modifytype == EModiType.delete)
            {
                iModifyType = 1;
            }
            else if (CommInfo.mSendInfo2701.modifytype == EModiType.update)
            {
                iModifyType = 2;
            }

            // Eleven fields go in a fixed order with a separator after each but the last, so
            // xmlinfo ends the message. A '|' inside any value cannot be told apart from a
            // separator, and a null string field appends nothing.
            StringBuilder sb = new StringBuilder();            
            sb.Append(CommInfo.mSendInfo2701.svrid);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo2701.appid);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo2701.flowid);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo2701.svrname);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo2701.appname);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo2701.flowname);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo2701.newname);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo2701.oldname);
            sb.Append("|");
            sb.Append(iChangeType);
            sb.Append("|");
            sb.Append(iModifyType);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo2701.xmlinfo);          
            SocketComm.SetSendMsg(2701, sb.ToString());

        }

        public Adapter2701(ILocalDeal localDeal)
            : base(localDeal)
        {
        }
    }
}
