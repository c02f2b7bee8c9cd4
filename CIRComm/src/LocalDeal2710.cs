/*
 * Creates a new flow in an existing application and saves it locally. run copies the request into
 * fields, resolves the application and, if found, calls AddFlow. AddFlow creates the flow, gives
 * it the lowest unused FlowID and adds a module named MainModul. It then saves that module and the
 * flow's XML configuration through LocalIOControl and reports the new name and id in
 * CommInfo.mRecvInfo2710. AddFlow reads appobject and appname from the fields, so run must set
 * them first.
 */
using System.Collections.Generic;
using CIRData;
using CIRPub;
using System.IO;

namespace CIRComm
{
    /// <summary>
    /// 新增流程
    /// </summary>
    public class LocalDeal2710 : ILocalDeal
    {
        #region 变量
        string svrname;
        string appname;
        string flowname;
        
        CData_App appobject;
        #endregion

        #region 内部方法
        /// <summary>
        /// Returns the smallest positive id not held by any flow from GetAllCData_Flow, trying 1,
        /// 2, 3 and so on and rescanning the list for each candidate. For example, with ids 1, 2
        /// and 4 in use it returns 3; with no flows it returns 1.
        /// </summary>
        private int GenNewFlowFromLocalBase()
        {
            List<CData_Flow> flows = LocalDealGlobal.CIRData.GetAllCData_Flow();
            bool bUnused = false;
            int flowid = 1;
            while (true)
            {
                bUnused = true;
                for (int i = 0; i < flows.Count; i++)
                {
                    if (flowid == flows[i].FlowID)
                    {
                        bUnused = false;
                        break;
                    }
                }
                if (bUnused == true)
                {
                    break;
                }
                flowid++;
            }
            return flowid;
        }

        /// <summary>
        /// 新增流程
        /// </summary>
        private ERetCode AddFlow()
        {

            CData_Flow flow = null;           
            if (!string.IsNullOrEmpty(flowname))
            {
                // With a name the flow is created under it; otherwise Create() picks the name,
                // which is why the reply reads it back from flow.FlowName.
                flow = appobject.DataContainer_Flow.Create(flowname);
            }
            else
            {
                flow = appobject.DataContainer_Flow.Create();
            }
            if (flow == null)
            {
                CommInfo.mRecvInfo2710.XYM = ERetCode.failed;
                CommInfo.mRecvInfo2710.retmsg = "新增" + flowname + "流程失败";
                return ERetCode.failed;
            }
            // FlowID must be set before saving, because LocalIOControl stores both the module and
            // the flow configuration under appname and FlowID.
            flow.FlowID = GenNewFlowFromLocalBase();
            CData_Modul newmodul = flow.DataContainer_Modul.Create("MainModul");
            if(newmodul == null)
            {
                CommInfo.mRecvInfo2710.XYM = ERetCode.failed;
                CommInfo.mRecvInfo2710.retmsg = "创建缺省主模块失败";
                return ERetCode.failed;
            }
            LocalIOControl.SaveModule(appname,flow.FlowID,newmodul.ModulName ,newmodul.XMLString );
            // The flow configuration is serialized from the in-memory flow by ParFlowFile after
            // the module has been written.
            string flowcfg = LocalDealGlobal.CIRData.ParFlowFile.ConvertToXML(flow);
            LocalIOControl.SaveFlowConf(appname,flow.FlowID,flowcfg);
            CommInfo.mRecvInfo2710.newflowname = flow.FlowName;
            CommInfo.mRecvInfo2710.newflowid = flow.FlowID;
            CommInfo.mRecvInfo2710.XYM = ERetCode.success;
            return ERetCode.success;
        }
        #endregion

        #region ILocalDeal 成员

        public void run()
        {
            svrname = CommInfo.mSendInfo2710.svrname;
            appname = CommInfo.mSendInfo2710.appname;
            flowname = CommInfo.mSendInfo2710.flowname;
            appobject = LocalDealGlobal.CIRData.GetDataObject_App(appname);
            if (appobject == null)
            {
                CommInfo.mRecvInfo2710.XYM = ERetCode.failed;
                CommInfo.mRecvInfo2710.retmsg = "应用" + appname + "不存在";
                return;
            }
            // AddFlow writes its own reply code and message, so its returned ERetCode is not
            // needed here.
            AddFlow();
        }

        #endregion
    }
}
