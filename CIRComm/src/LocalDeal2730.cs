/*
 * Replaces a flow's parameter list in-process with the list in CommInfo.mSendInfo2730 and saves
 * the flow configuration. run copies the request into fields, and UpdateFlowParaList does the
 * work.
 */
using System;
using System.Collections.Generic;
using CIRPub;
using CIRData;

namespace CIRComm
{
    /// <summary>
    /// 更新(修改)流程信息
    /// </summary>
    public class LocalDeal2730 : ILocalDeal
    {
        string svrname;
        string appname;
        string flowname;
        List<CIRData.CData_Para> paralist;

        /// <summary>
        /// 更新(修改)流程参数信息
        /// </summary>
        void UpdateFlowParaList()
        {
            CData_Flow flow = LocalDealGlobal.CIRData.GetDataObject_Flow(appname, flowname);

            if (flow == null)
            {
                CommInfo.mRecvInfo2730.XYM = ERetCode.failed;
                CommInfo.mRecvInfo2730.retmsg = "查找流程信息失败";
                return;
            }

            // The old parameters are dropped before the new ones are added, so an empty paralist
            // leaves the flow with none; entries are passed to Add in the given order.
            flow.DataContainer_FlowPara.List.Clear();

            // StructPara is used without new, which C# allows only for a struct whose fields are
            // all assigned before use; each iteration sets all four fields before Add.
            StructPara para;
            for (int i = 0; i < paralist.Count; i++)
            {
                para.ParaName = paralist[i].ParaName;
                para.ParaType = paralist[i].Type;
                para.ParaValue = paralist[i].ParaValue;
                para.IsEncryption = paralist[i].IsEncryption;
                flow.DataContainer_FlowPara.Add(para);
            }

            string myflow = LocalDealGlobal.CIRData.ParFlowFile.ConvertToXML(flow);

            LocalIOControl.SaveFlowConf(appname, flow.FlowID, myflow);


            CommInfo.mRecvInfo2730.XYM = ERetCode.success;
            CommInfo.mRecvInfo2730.retmsg = "修改流程参数信息成功";
        }

        public void run()
        {
            svrname = CommInfo.mSendInfo2730.svrname;
            appname = CommInfo.mSendInfo2730.appname;
            flowname = CommInfo.mSendInfo2730.flowname;
            paralist = CommInfo.mSendInfo2730.paralist;

            UpdateFlowParaList();
        }
    }
}
