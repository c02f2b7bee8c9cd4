/*
 * Renames one module of a flow. run copies the request into fields. UpdateModulName finds the flow
 * and the module, renames the module file, changes the in-memory name and re-saves the flow XML.
 * If the flow or the module is not found, it reports failed with a message and changes nothing.
 */
using CIRData;

namespace CIRComm
{
    /// <summary>
    /// 修改模块名称
    /// </summary>
    public class LocalDeal2722 : ILocalDeal
    {
        private string svrname;
        private string appname;
        private string flowname;
        private string newmodulname;
        private string oldmodulname;

        /// <summary>
        /// 修改模块名称
        /// </summary>
        private void UpdateModulName()
        {
            // The flow is found through the global lookup by app name and flow name. No app object
            // is resolved first.
            CData_Flow flow = LocalDealGlobal.CIRData.GetDataObject_Flow(appname, flowname);
            if (flow == null)
            {
                CommInfo.mRecvInfo2722.XYM = ERetCode.failed;
                CommInfo.mRecvInfo2722.retmsg = "查找对应流程信息失败";
                return;
            }
            // The module is looked up first, then the file is renamed on disk before the
            // in-memory module is renamed.
            CData_Modul module = flow.DataContainer_Modul.GetByName(oldmodulname);
            if (module == null)
            {
                CommInfo.mRecvInfo2722.XYM = ERetCode.failed;
                CommInfo.mRecvInfo2722.retmsg = "查找对应模块信息失败";
                return;
            }
            LocalIOControl.RenameModule(appname, flow.FlowID, oldmodulname, newmodulname);
          
            // The object is renamed before ConvertToXML below, so the flow XML that is saved is
            // built with the new module name.
            module.ModulName = newmodulname;
           
            string xmlstr = LocalDealGlobal.CIRData.ParFlowFile.ConvertToXML(flow);
            // The flow file is written last, after the file rename and the in-memory name change.
            // Success is set once both calls have returned.
            LocalIOControl.SaveFlowConf(appname, flow.FlowID, xmlstr);
            CommInfo.mRecvInfo2722.XYM = ERetCode.success;
            CommInfo.mRecvInfo2722.retmsg = "修改模块名称成功";
        }
        public void run()
        {
            svrname = CommInfo.mSendInfo2722.svrname;
            appname = CommInfo.mSendInfo2722.appname;
            flowname = CommInfo.mSendInfo2722.flowname;
            newmodulname=CommInfo.mSendInfo2722.newmodulname;
            oldmodulname=CommInfo.mSendInfo2722.oldmodulname;
            UpdateModulName();
        }
    }
}
