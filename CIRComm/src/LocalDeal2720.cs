/*
 * Adds a module to a flow in-process and saves both the module and the updated flow configuration.
 * run copies the request into fields. AddModul then looks up the flow, creates the module (the
 * parameterless Create is used when no name was given), saves its XML through
 * LocalIOControl.SaveModule, re-serialises the flow and saves it with SaveFlowConf.
 */
using CIRPub;
using CIRData;

namespace CIRComm
{
    /// <summary>
    /// 新增(复制)模块
    /// </summary>
    public class LocalDeal2720 : ILocalDeal
    {
        string svrname;
        string appname;
        string flowname;
        string modulname;

        /// <summary>
        /// 新增模块
        /// </summary>
        void AddModul()
        {
            CData_Flow flow = LocalDealGlobal.CIRData.GetDataObject_Flow(appname, flowname);

            if (flow == null)
            {
                CommInfo.mRecvInfo2720.XYM = ERetCode.failed;
                CommInfo.mRecvInfo2720.retmsg = "新增模块失败";
                return;
            }

            CData_Modul modul = null;
            if (string.IsNullOrEmpty(modulname))
            {
                modul = flow.DataContainer_Modul.Create();
            }
            else
            {
                modul = flow.DataContainer_Modul.Create(modulname);
            }


            // A null from Create is reported with the same message as a missing flow, and nothing
            // is saved in either case.
            if (modul == null)
            {
                CommInfo.mRecvInfo2720.XYM = ERetCode.failed;
                CommInfo.mRecvInfo2720.retmsg = "新增模块失败";
                return;
            }


            LocalIOControl.SaveModule(appname, flow.FlowID, modul.ModulName, modul.XMLString);


            string myflow = LocalDealGlobal.CIRData.ParFlowFile.ConvertToXML(flow);


            LocalIOControl.SaveFlowConf(appname, flow.FlowID, myflow);


            CommInfo.mRecvInfo2720.XYM = ERetCode.success;
            // The created name is returned, so a caller that sent no name learns the one the
            // module got.
            CommInfo.mRecvInfo2720.modulname = modul.ModulName;
        }

        public void run()
        {
            svrname = CommInfo.mSendInfo2720.svrname;
            appname = CommInfo.mSendInfo2720.appname;
            flowname = CommInfo.mSendInfo2720.flowname;
            modulname = CommInfo.mSendInfo2720.modulname;

            AddModul();
        }
    }
}
