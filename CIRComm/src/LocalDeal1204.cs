/*
 * Looks up one module by application, flow and module name. On success it returns the module's XML
 * configuration in CommInfo.mRecvInfo1204; otherwise it returns a failed code with a message.
 */
using CIRData;

namespace CIRComm
{
    /// <summary>
    /// 提取模块配置信息
    /// </summary>
    public class LocalDeal1204 : ILocalDeal
    {
        #region ILocalDeal 成员

        public void run()
        {
            string appname = CommInfo.mSendInfo1204.appname;
            string flowname = CommInfo.mSendInfo1204.flowname;
            string modulename = CommInfo.mSendInfo1204.modulename;

            CData_Modul modul = LocalDealGlobal.CIRData.GetDataObject_Modul(appname, flowname, modulename);
            if (modul == null)
            {
                CommInfo.mRecvInfo1204.XYM = ERetCode.failed;
                CommInfo.mRecvInfo1204.retmsg = "后台未找到相关模块对象";
                return;
            }
            // On success retmsg is not set here, so it keeps whatever the reply object already
            // held.
            CommInfo.mRecvInfo1204.XYM = ERetCode.success;
            CommInfo.mRecvInfo1204.moduleinfo = modul.XMLString;
            return;
        }
        #endregion
    }
}
