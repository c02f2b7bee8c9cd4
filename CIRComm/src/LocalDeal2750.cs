/*
 * Imports a flow packed in the layout LocalDeal2740 produces. ImportFlow parses the flow text and
 * finds its app by name. It then decides whether to add a new flow or overwrite an existing one,
 * and writes the flow and module files through LocalIOControl. GenFlowID supplies the ID for a new
 * flow. The outcome, app ID and flow ID go to mRecvInfo2750.
 */
using CIRData;
using CIRPub;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CIRComm
{
    public class LocalDeal2750 : ILocalDeal
    {
        int SvrID = 0;

        string FlowInfo;

        //生成流程ID
        private int GenFlowID()
        {
            // Returns the smallest positive ID not used by any loaded flow in any app. With IDs 1,
            // 2 and 4 in use it tries 1, 2 and 3 and returns 3; an empty list gives 1.
            List<CData_Flow> flowList = LocalDealGlobal.CIRData.GetAllCData_Flow();
            bool IsFree = false;
            int flowid = 1;

            while (true)
            {
                // IsFree is true here when the candidate ID is not used by any flow.
                IsFree = true;
                for (int i = 0; i < flowList.Count; i++)
                {
                    if (flowid == flowList[i].FlowID)
                    {
                        IsFree = false;
                        break;
                    }
                }

                if (IsFree)
                {
                    break;
                }
                flowid++;
            }

            return flowid;
        }

        //流程导入
        private void ImportFlow()
        {
            int tempFlowID = 0;
            int tempAppID = 0;
            int importsuccess = 0;
            int isexist = 0;
            int sameNameFlag = 0;
            //判断流程字符串是否有误
            if (FlowInfo == null)
            {
                CommInfo.mRecvInfo2750.XYM = ERetCode.failed;
                CommInfo.mRecvInfo2750.retmsg = "流程信息格式错误";
                return;
            }
            //取流程信息
            string fileinfo = PubBase.base_GetValue(FlowInfo, "0B57E56505C2", 1);
            // The section before the first "0B57E56505C2" is the flow XML, and the second section
            // holds the modules.
            CData_Flow flow = LocalDealGlobal.CIRData.ParFlowFile.ConvertFromXML(fileinfo);
            if (flow == null)
            {
                CommInfo.mRecvInfo2750.XYM = ERetCode.failed;
                CommInfo.mRecvInfo2750.retmsg = "流程信息格式错误";
                return;
            }
            CData_App app = LocalDealGlobal.CIRData.DataContainer_App.GetByName(flow.AppName);
            //取得工程相应的信息
            if (app == null)
            {
                CommInfo.mRecvInfo2750.XYM = ERetCode.failed;
                CommInfo.mRecvInfo2750.retmsg = "流程对应的" + flow.AppName + "工程不存在,导入失败";
                return;
            }
            tempAppID = app.AppID;
            //取得原流程信息
            CData_Flow oldflow = LocalDealGlobal.CIRData.GetDataObject_Flow(app.AppName, flow.FlowName);

            // A flow with this name already loaded in this app keeps its ID and sets isexist;
            // otherwise a fresh ID is generated.
            if (oldflow != null)
            {
                //取得可用原流程信息
                tempFlowID = oldflow.FlowID;
                isexist = 1;
            }
            else
            {
                //分配新的流程ID
                tempFlowID = GenFlowID();
                isexist = 0;
            }
            
            //处理流程同名的情况
            string FlowidList = LocalIOControl.GetFlowNameList(app.AppName);
            // sameNameFlag ends at 1 only if some stored flow file of the app has the same name.
            List<string> flowList =FlowidList.Split('|').ToList();
            for (int i = 0; i < flowList.Count; i++)
            {
                if (!String.IsNullOrEmpty(flowList[i]))
                {
                    // Each listed ID is read back from disk, so this check runs against the stored
                    // files rather than the loaded flow list. A non-numeric entry makes
                    // Int32.Parse throw.
                    string oldfileinfo = LocalIOControl.ReadFlowConf(app.AppName, Int32.Parse(flowList[i]));
                    // A listed flow file that does not parse is treated as holding a different name.
                    CData_Flow oldinnerflow = LocalDealGlobal.CIRData.ParFlowFile.ConvertFromXML(oldfileinfo);
                    if (oldinnerflow != null && flow.FlowName == oldinnerflow.FlowName)
                    {
                        sameNameFlag = 1;
                        break;
                    }
                    sameNameFlag = 0;
                }
            }
            

            // Only two cases import. A name found in neither the loaded data nor the stored files
            // adds the flow to the app; a name found in both overwrites it under the old ID. A
            // name found in just one of them falls through to the mismatch failure. FlowID is
            // assigned before this check in every case.
            flow.FlowID = tempFlowID;
            if (isexist == 0 && sameNameFlag == 0)
            {
                //新建流程
                app.DataContainer_Flow.Add(flow);
                importsuccess = 1;
            }
            if (isexist == 1 && sameNameFlag == 1)
            {
                //替换原流程
                importsuccess = 1;
            }
            
            //写文件信息
            if (importsuccess == 1)
            {
                // appid and flowid inside the XML are rewritten to the resolved IDs before saving,
                // so the stored file agrees with the IDs that are returned.
                fileinfo = PubBase.base_ReplaceXML(fileinfo, "appid", tempAppID.ToString());
                fileinfo = PubBase.base_ReplaceXML(fileinfo, "flowid", tempFlowID.ToString());

                LocalIOControl.SaveFlowConf(app.AppName, tempFlowID, fileinfo);
                //处理模块
                string innermodulstr = PubBase.base_GetValue(FlowInfo, "0B57E56505C2", 2);
                // Modules are taken by 1-based position, one for each module the parsed flow
                // lists, and each is split into name and content on "0B57E56505C4". Any extra
                // module sections in the input are ignored.
                for (int m = 1; m <= flow.DataContainer_Modul.List.Count; m++)
                {
                    string innermodulinfo = PubBase.base_GetValue(innermodulstr, "0B57E56505C3", m);
                    string modulname = PubBase.base_GetValue(innermodulinfo, "0B57E56505C4", 1);
                    string modulcontext = PubBase.base_GetValue(innermodulinfo, "0B57E56505C4", 2);

                    LocalIOControl.SaveModule(flow.AppName, tempFlowID, modulname, modulcontext);
                }
                CommInfo.mRecvInfo2750.XYM = ERetCode.success;
                CommInfo.mRecvInfo2750.retmsg = "导入成功";
                CommInfo.mRecvInfo2750.appid = tempAppID;
                CommInfo.mRecvInfo2750.flowid = tempFlowID;
                return;
            }
            CommInfo.mRecvInfo2750.XYM = ERetCode.failed;
            CommInfo.mRecvInfo2750.retmsg = "流程信息不匹配导入失败";

        }

        public void run()
        {
            SvrID = CommInfo.mSendInfo2750.svrid;
            FlowInfo = CommInfo.mSendInfo2750.flowinfo;

            ImportFlow();
        }
    }
}
