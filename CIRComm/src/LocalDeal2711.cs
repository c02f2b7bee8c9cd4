/*
 * Deletes one flow of one app for request 2711. run resolves the app by name. DeleteFlow then
 * deletes each module's file and object, then the flow file, and finally removes the flow from the
 * app, recording the outcome and a message in mRecvInfo2711. The private DelModul here writes
 * nothing to the reply, so DeleteFlow turns any failure into one message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CIRData;

namespace CIRComm
{
    public class LocalDeal2711 : ILocalDeal
    {
        /// <summary>
        /// These fields hold the request values copied by run. appobject is the app found by
        /// appname, and both helpers read it.
        /// </summary>
        private string svrname;
        private string appname;
        private string flowname;
        private CData_App appobject;

        /// <summary>
        /// 删除模块
        /// </summary>
        /// <param name="flowname"></param>
        /// <param name="modulname"></param>
        /// <returns></returns>
        private ERetCode DelModul(string flowname, string modulname)
        {
            //首先检查是否存在可以删除的流程
            CData_Flow flow = appobject.DataContainer_Flow.GetByName(flowname);
            // If the flow or module name is not found, it returns failed without touching any
            // file. Otherwise the module file is deleted before the module object.
            if (flow == null)
            {
                return ERetCode.failed;
            }
            CData_Modul modul = flow.DataContainer_Modul.GetByName(modulname);
            if (modul == null)
            {
                return ERetCode.failed;
            }

            LocalIOControl.DeleModule(appname, flow.FlowID, modulname);
            flow.DataContainer_Modul.Delete(modul);
            return ERetCode.success;
        }

        /// <summary>
        /// 删除流程
        /// </summary>
        /// <returns></returns>
        private void DeleteFlow()
        {
            CData_Flow flow = appobject.DataContainer_Flow.GetByName(flowname);
            if (flow == null)
            {
                CommInfo.mRecvInfo2711.XYM = ERetCode.failed;
                CommInfo.mRecvInfo2711.retmsg = "查找对应的流程信息失败";
                return;
            }

            // Deletes index 0 repeatedly, since each success removes that module. On the first
            // failure, the flow file and flow object stay, and modules already deleted are not
            // restored.
            while (0 < flow.DataContainer_Modul.List.Count)
            {
                ERetCode ret;
                ret = DelModul(flowname, flow.DataContainer_Modul.List[0].ModulName);
                if (ret != ERetCode.success)
                {
                    CommInfo.mRecvInfo2711.XYM = ERetCode.failed;
                    CommInfo.mRecvInfo2711.retmsg = "删除流程下的模块失败";
                    return;
                }
            }
            // The flow file is removed only once every module is gone, and then the flow leaves
            // the app container.
            LocalIOControl.DeleFlowConf(appname, flow.FlowID);
            appobject.DataContainer_Flow.Delete(flow);
            CommInfo.mRecvInfo2711.XYM = ERetCode.success;
            CommInfo.mRecvInfo2711.retmsg = "删除流程处理成功";
        }
       
        public void run()
        {
            svrname = CommInfo.mSendInfo2711.svrname;
            appname = CommInfo.mSendInfo2711.appname;
            flowname = CommInfo.mSendInfo2711.flowname;

            //查找对应应用
            appobject = LocalDealGlobal.CIRData.GetDataObject_App(appname);
            // An unknown app ends the request before anything is deleted.
            if (appobject == null)
            {
                CommInfo.mRecvInfo2711.XYM = ERetCode.failed;
                CommInfo.mRecvInfo2711.retmsg = "查找对应的应用信息失败";
                return;
            }

            DeleteFlow();
        }
    }
}
