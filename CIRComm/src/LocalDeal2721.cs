/*
 * Deletes a named module from a flow. run copies the request from CommInfo.mSendInfo2721 into
 * fields and calls DeleteModul, which resolves the flow and then the module. If either is missing,
 * it stops with a failed code and message before changing anything; otherwise it removes the
 * module's stored data, removes the module from the flow and rewrites the flow configuration.
 */
using CIRData;

namespace CIRComm
{
    /// <summary>
    /// 删除模块
    /// </summary>
    public class LocalDeal2721:ILocalDeal
    {
        #region 变量

        string svrname;
        string appname;
        string flowname;
        string modulname;

        #endregion

        #region 内部方法

        private void DeleteModul()
        {
            CData_Flow flow = LocalDealGlobal.CIRData.GetDataObject_Flow(appname, flowname);
            if (flow == null)
            {
                CommInfo.mRecvInfo2721.XYM = ERetCode.failed;
                CommInfo.mRecvInfo2721.retmsg = "查找流程信息失败";
                return;
            }
            CData_Modul modul = flow.DataContainer_Modul.GetByName(modulname);
            if (modul == null)
            {
                CommInfo.mRecvInfo2721.XYM = ERetCode.failed;
                CommInfo.mRecvInfo2721.retmsg = "查找待删除模块信息失败";
                return ;
            }
            // The configuration is regenerated only after Delete, so the saved XML is built from
            // the flow without the removed module.
            LocalIOControl.DeleModule(appname,flow.FlowID,modulname);
            flow.DataContainer_Modul.Delete(modul);
            string flowcfg = LocalDealGlobal.CIRData.ParFlowFile.ConvertToXML(flow);
            LocalIOControl.SaveFlowConf(appname, flow.FlowID, flowcfg);
            CommInfo.mRecvInfo2721.XYM = ERetCode.success;
            CommInfo.mRecvInfo2721.retmsg = "删除模块成功";
        }

        #endregion

        #region ILocalDeal 成员

        public void run()
        {
            svrname = CommInfo.mSendInfo2721.svrname;
            appname = CommInfo.mSendInfo2721.appname;
            flowname = CommInfo.mSendInfo2721.flowname;
            modulname = CommInfo.mSendInfo2721.modulname;
            DeleteModul();
        }

        #endregion
    }
}
