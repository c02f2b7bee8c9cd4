/*
 * Serialises a flow named in CommInfo.mSendInfo1203 to XML and returns it in
 * CommInfo.mRecvInfo1203.flowinfo. When the system type is Designer, the flow is compiled first,
 * and any error or warning blocks the result with ERetCode.noloadflow. A missing flow fails before
 * any XML is produced.
 */
using System.Collections.Generic;
using CIRPub;
using CIRData;

namespace CIRComm
{
    /// <summary>
    /// 文件传输模块
    /// </summary>
    public class LocalDeal1203 : ILocalDeal
    {
        public void run()
        {
            string appname = CommInfo.mSendInfo1203.appname;
            string flowname = CommInfo.mSendInfo1203.flowname;
            CData_Flow flow = LocalDealGlobal.CIRData.GetDataObject_Flow(appname, flowname);
            if (flow == null)
            {
                CommInfo.mRecvInfo1203.XYM = ERetCode.failed;
                CommInfo.mRecvInfo1203.retmsg = "后台未找到相关流程对象";
                return;
            }

            string myflow = LocalDealGlobal.CIRData.ParFlowFile.ConvertToXML(flow);

            // 发送CIRSource时，CIRExec要告知是否编译有警告或错误
            if (LocalDealGlobal.MCIRSysType == CIRSysType.Designer)
            {
                // The shared compile-info container is cleared first so that the check below sees
                // only messages from this flow; a warning alone is enough to refuse.
                LocalDealGlobal.CIRData.DataContainer_CompileErrInfo.Clear();
                LocalDealGlobal.CIRData.CIRCompile.CompileFlow(flow);
                if (LocalDealGlobal.CIRData.DataContainer_CompileErrInfo.List.Exists(c => c.InfoType == EComileInfoType.Error || c.InfoType == EComileInfoType.Warnning))
                {
                    CommInfo.mRecvInfo1203.XYM = ERetCode.noloadflow;
                    CommInfo.mRecvInfo1203.retmsg = "流程包含有警告或者错误,不能加载";
                    return;
                }
            }

            CommInfo.mRecvInfo1203.XYM = ERetCode.success;
            CommInfo.mRecvInfo1203.flowinfo = myflow;
        }
    }
}
