/*
 * Answers code 1201 locally by packing flow definitions and their modules into one delimited
 * string in mRecvInfo1201.flowsinfo. run copies the request's server, app and flow IDs and the
 * environment flag into fields, then picks one of two builders. GetConfFlowInfo reads flow and
 * module files through LocalIOControl, while GetWorkFlowInfo serialises flows already loaded in
 * LocalDealGlobal.CIRData. Both use the same layout per flow: the flow XML and "0B57E56505C2"; for
 * each module its name, "0B57E56505C4", its content, "0B57E56505C4" and "0B57E56505C3"; then
 * "0B57E56505C2" and "0B57E56505C1".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CIRData;

namespace CIRComm
{
    public class LocalDeal1201 : ILocalDeal
    {
        /// <summary>
        /// Request values copied by run. An appid or flowid above zero narrows the output to that
        /// app or flow; zero or less means all of them.
        /// </summary>
        private int svrid;
        private int appid;
        private int flowid;
        private EDataEnvFlag envflag;

        //获取配置流程信息
        private void GetConfFlowInfo()
        {
            StringBuilder sb = new StringBuilder();
            //取工程信息
            List<CData_App> appList = LocalDealGlobal.CIRData.GetAllCData_App().Where(c => c.CtlNode.CtlID == svrid).ToList();
            // Apps are walked in list order; an appid above zero packs only that app and stops
            // the walk after it.
            for (int ia = 0; ia < appList.Count; ia++)
            {
                CData_App app = appList[ia];
                if (appid > 0 && appid != app.AppID)
                {
                    continue;
                }
                //取流程名称列表
                string flownamelist = LocalIOControl.GetFlowNameList(app.AppName);
                // The list holds flow IDs separated by '|'. Empty entries, such as the one after a
                // trailing '|', are skipped, and a non-numeric entry makes Int32.Parse throw.
                List<string> flowidlist = flownamelist.Split('|').ToList();
                for (int i = 0; i < flowidlist.Count; i++)
                {
                    if (String.IsNullOrEmpty(flowidlist[i]))
                    {
                        continue;
                    }

                    int tFlowID = Int32.Parse(flowidlist[i]);
                    if (flowid >0 && flowid != tFlowID)
                    {
                        continue;
                    }

                    string cflowinfo = LocalIOControl.ReadFlowConf(app.AppName, tFlowID);
                    sb.Append(cflowinfo);
                    sb.Append("0B57E56505C2");

                    // If the stored flow text does not parse, the method returns at once, and
                    // neither flowsinfo nor XYM is written by this call.
                    CData_Flow flow = LocalDealGlobal.CIRData.ParFlowFile.ConvertFromXML(cflowinfo);
                    if (null == flow)
                    {
                        return;
                    }

                    //取模块信息
                    for (int m = 0; m < flow.DataContainer_Modul.List.Count; m++)
                    {
                        string cmodulinfo = LocalIOControl.ReadModule(app.AppName, flow.FlowID, flow.DataContainer_Modul.List[m].ModulName);
                        sb.Append(flow.DataContainer_Modul.List[m].ModulName);
                        sb.Append("0B57E56505C4");
                        sb.Append(cmodulinfo);
                        sb.Append("0B57E56505C4");
                        sb.Append("0B57E56505C3");
                    }
                    sb.Append("0B57E56505C2");
                    sb.Append("0B57E56505C1");

                    // With flowid above zero only the matching flow gets past the filter, so the
                    // inner loop stops after packing it.
                    if (flowid == tFlowID)
                    {
                        break;
                    }

                }

                if (appid > 0 && appid == app.AppID)
                {
                    break;
                }

            }

            // Success is reported even when nothing matched, which leaves flowsinfo empty.
            CommInfo.mRecvInfo1201.flowsinfo = sb.ToString();
            CommInfo.mRecvInfo1201.XYM = ERetCode.success;
            CommInfo.mRecvInfo1201.retmsg = "交易成功";
        }

        //获取当前生效流程信息
        private void GetWorkFlowInfo()
        {
            StringBuilder sb = new StringBuilder();
            //取流程信息
            List<CData_Flow> flowList = LocalDealGlobal.CIRData.GetAllCData_Flow().Where(c => c.Parent.Parent.CtlNode.CtlID == svrid).ToList();
            // Only flows whose grandparent's control node matches svrid are in the list, and appid
            // is not used on this path. No break follows a match, so every flow in the list is
            // checked.
            for (int i = 0; i < flowList.Count; i++)
            {
                if (flowid > 0 && flowid != flowList[i].FlowID)
                {
                    continue;
                }

                // Flow text comes from ConvertToXML and module text from each module's XMLString,
                // so nothing is read from disk here.
                string fileinfo = LocalDealGlobal.CIRData.ParFlowFile.ConvertToXML(flowList[i]);
                sb.Append(fileinfo);
                sb.Append("0B57E56505C2");

                for (int m = 0; m < flowList[i].DataContainer_Modul.List.Count; m++)
                {
                    CData_Modul modul = flowList[i].DataContainer_Modul.List[m];
                    sb.Append(modul.ModulName);
                    sb.Append("0B57E56505C4");
                    sb.Append(modul.XMLString);
                    sb.Append("0B57E56505C4");
                    sb.Append("0B57E56505C3");
                }
                sb.Append("0B57E56505C2");
                sb.Append("0B57E56505C1");
            }
            CommInfo.mRecvInfo1201.flowsinfo = sb.ToString();
            CommInfo.mRecvInfo1201.XYM = ERetCode.success;
            CommInfo.mRecvInfo1201.retmsg = "交易成功";
        }
       
        /// <summary>
        /// Any envflag other than flowcfg or work leaves mRecvInfo1201 untouched.
        /// </summary>
        public void run()
        {
            svrid = CommInfo.mSendInfo1201.svrid;
            appid = CommInfo.mSendInfo1201.appid;
            flowid = CommInfo.mSendInfo1201.flowid;
            envflag = CommInfo.mSendInfo1201.envflag;
            //取流程配置区流程信息
            if (envflag == EDataEnvFlag.flowcfg)
            {
                GetConfFlowInfo();
            }
            else if (envflag == EDataEnvFlag.work)
            {
                GetWorkFlowInfo();
            }
        }
    }
}
