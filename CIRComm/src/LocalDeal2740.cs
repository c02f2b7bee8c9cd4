/*
 * Handles code 2740 by reading one flow and its modules from an app's stored files and returning
 * them as one string in mRecvInfo2740.flowinfo. run copies the request IDs into fields and calls
 * FlowCheckOut. FlowCheckOut finds the app by ID, reads the flow file, and parses it to learn the
 * module names. It then reads each module file and packs the results.
 */
using CIRData;
using CIRPub;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace CIRComm
{
    public class LocalDeal2740 : ILocalDeal
    {
        int SvrID = 0;
        int AppID = 0;
        int FlowID = 0;
        string UniqueID;

        //流程检出
        private void FlowCheckOut()
        {
            StringBuilder sb = new StringBuilder();
            //取流程信息
            CData_App innerApp = LocalDealGlobal.CIRData.DataContainer_App.GetByID(AppID);
            // Each failed step sets failed with its own message and returns before flowinfo is
            // written.
            if (innerApp == null)
            {
                CommInfo.mRecvInfo2740.XYM = ERetCode.failed;
                CommInfo.mRecvInfo2740.retmsg = "该流程对应的工程信息不存在";
                return;
            }

            string cflowinfo = LocalIOControl.ReadFlowConf(innerApp.AppName, FlowID);
            if (cflowinfo == null)
            {
                CommInfo.mRecvInfo2740.XYM = ERetCode.failed;
                CommInfo.mRecvInfo2740.retmsg = "开发区不存在对应的流程信息";
                return;
            }

            CData_Flow innerFlow = LocalDealGlobal.CIRData.ParFlowFile.ConvertFromXML(cflowinfo);
            if (null == innerFlow)
            {
                CommInfo.mRecvInfo2740.XYM = ERetCode.failed;
                CommInfo.mRecvInfo2740.retmsg = "开发区对应的流程信息有误";
                return;
            }

            // Layout: flow text and "0B57E56505C2"; then for each module its name, "0B57E56505C4",
            // its content, "0B57E56505C4" and "0B57E56505C3"; then a closing "0B57E56505C2".
            // Unlike 1201 there is no "0B57E56505C1", and LocalDeal2750 reads this same layout
            // back.
            sb.Append(cflowinfo);
            sb.Append("0B57E56505C2");
            //取模块信息
            for (int m = 0; m < innerFlow.DataContainer_Modul.List.Count; m++)
            {
                string modulename = innerFlow.DataContainer_Modul.List[m].ModulName;
                string innermodulinfo = LocalIOControl.ReadModule(innerApp.AppName, FlowID, modulename);
                sb.Append(modulename);
                sb.Append("0B57E56505C4");
                sb.Append(innermodulinfo);
                sb.Append("0B57E56505C4");
                sb.Append("0B57E56505C3");
            }
            sb.Append("0B57E56505C2");

            CommInfo.mRecvInfo2740.XYM = ERetCode.success;
            CommInfo.mRecvInfo2740.retmsg = "处理成功";
            CommInfo.mRecvInfo2740.flowinfo = sb.ToString();

        }

        public void run()
        {
            SvrID = CommInfo.mSendInfo2740.svrid;
            AppID = CommInfo.mSendInfo2740.appid;
            FlowID = CommInfo.mSendInfo2740.flowid;
            UniqueID = CommInfo.mSendInfo2740.uniqueid;

            FlowCheckOut();
        }
    }
}
