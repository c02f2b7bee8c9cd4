/*
 * Lists the flows of one application in-process: it looks up the app named in
 * CommInfo.mSendInfo1103 and copies each flow's name and state into a new FlowInfo list.
 */
using System.Collections.Generic;
using CIRPub;
using CIRData;

namespace CIRComm
{
    /// <summary>
    /// 获取某应用下的流程列表
    /// </summary>
    public class LocalDeal1103 : ILocalDeal
    {
        public void run()
        {
            List<FlowInfo> tmplist = new List<FlowInfo>();
            FlowInfo fi;
            string appname = CommInfo.mSendInfo1103.appname;
            string flowname = CommInfo.mSendInfo1103.flowname;
            CData_App app = LocalDealGlobal.CIRData.GetDataObject_App(appname);
            for (int i = 0; i < app.DataContainer_Flow.List.Count; i++)
            {
                fi = new FlowInfo();
                fi.flowname = app.DataContainer_Flow.List[i].FlowName;
                fi.ctlstate = app.DataContainer_Flow.List[i].State;
                tmplist.Add(fi);
            }
            // A fresh list is assigned on each call, so an app with no flows yields an empty list
            // together with success.
            CommInfo.mRecvInfo1103.list = tmplist;
            CommInfo.mRecvInfo1103.XYM = ERetCode.success;
        }
    }
}
