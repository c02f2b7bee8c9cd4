/*
 * Builds the request for transaction 1103 and unpacks its reply into a list of FlowInfo records.
 * SetRemotoSendInfo turns CommInfo.mSendInfo1103 into a '|'-terminated body and passes it to
 * SocketComm with code 1103. GetRemotoRecvInfo later reads SocketComm's return code and body and
 * fills CommInfo.mRecvInfo1103. Both overrides call their base method first.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CIRPub;
using CIRData;


namespace CIRComm {
    public class Adapter1103 : AdapterBase {
        /// <summary>
        /// Reused across replies. It is cleared at the start of each GetRemotoRecvInfo and then
        /// handed out by reference, not copied.
        /// </summary>
        private List<FlowInfo> mFlowInfoList = new List<FlowInfo>();
        protected override void GetRemotoRecvInfo() {
            base.GetRemotoRecvInfo();
            // The list is cleared before the return code is checked. After a failed reply it is
            // empty even though mRecvInfo1103.list is not reassigned, so a caller still holding
            // the earlier list sees it emptied.
            mFlowInfoList.Clear();
            if (SocketComm.RetCode == 0) {
                CommInfo.mRecvInfo1103.XYM = ERetCode.success;
                CommInfo.mRecvInfo1103.retmsg = SocketComm.RetMsg;
                // Field 4 of the body is the flow count. int.Parse throws if this field is not an
                // integer, and the same holds for flowid and appid below.
                int flowcount = int.Parse(PubBase.base_GetValue(SocketComm.RecvBody, '|', 4));
                // The flow entries start just after the sixth '|' of the body. Entries are
                // separated by '&', and each has its own '|'-separated fields.
                string listinfo = SocketComm.RecvBody.Substring(PubBase.base_GetCharPos(SocketComm.RecvBody, '|', 6) + 1);
                // The ampersand index is one-based, so the loop runs from 1 to flowcount.
                for (int i = 1; i <= flowcount; i++) {
                    string item = PubBase.base_GetValue(listinfo, '&', i);
                    FlowInfo info = new FlowInfo();
                    info.flowid = int.Parse(PubBase.base_GetValue(item, '|', 1));
                    info.flowname = PubBase.base_GetValue(item, '|', 2);
                    info.ieventrun = PubBase.base_GetValue(item, '|', 3);
                    info.maxjob = PubBase.base_GetValue(item, '|', 4);
                    info.workdateparaname = PubBase.base_GetValue(item, '|', 5);
                    // Field 6 is skipped. Every flow starts out as fstQuit, whatever the server
                    // sent.
                    info.ctlstate = EFlowState.fstQuit;
                    info.remark = PubBase.base_GetValue(item, '|', 7);
                    info.runningnum = (PubBase.base_GetValue(item, '|', 8));
                    info.appid = int.Parse(PubBase.base_GetValue(item, '|', 9));
                    info.appname = PubBase.base_GetValue(item, '|', 10);

                    mFlowInfoList.Add(info);
                }
                CommInfo.mRecvInfo1103.list = this.mFlowInfoList;
            } else {
                CommInfo.mRecvInfo1103.XYM = ERetCode.failed;
                CommInfo.mRecvInfo1103.retmsg = SocketComm.RetMsg;
            }
        }

        protected override void SetRemotoSendInfo() {
            base.SetRemotoSendInfo();

            // Maps the environment enum to the wire code: flowcfg 1, work 2, hostory 3, enterp 4,
            // and any other value 0.
            int flag = 0;
            if (CommInfo.mSendInfo1103.dataflag == EDataEnvFlag.flowcfg) {
                flag = 1;
            } else if (CommInfo.mSendInfo1103.dataflag == EDataEnvFlag.work) {
                flag = 2;
            } else if (CommInfo.mSendInfo1103.dataflag == EDataEnvFlag.hostory) {
                flag = 3;
            } else if (CommInfo.mSendInfo1103.dataflag == EDataEnvFlag.enterp) {
                flag = 4;
            }

            // The body is svrid|appid|flowid|flag| with a trailing '|'. For example, svrid 1,
            // appid 2, flowid 3 and work give "1|2|3|2|".
            StringBuilder sb = new StringBuilder();
            sb.Append(CommInfo.mSendInfo1103.svrid);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo1103.appid);
            sb.Append("|");
            sb.Append(CommInfo.mSendInfo1103.flowid);
            sb.Append("|");
            sb.Append(flag);
            sb.Append("|");
            SocketComm.SetSendMsg(1103, sb.ToString());
        }

        public Adapter1103(ILocalDeal localDeal)
            : base(localDeal) {
        } 
    }
}
