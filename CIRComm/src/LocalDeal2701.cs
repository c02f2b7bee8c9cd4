/*
 * Adds, deletes or updates flows and modules of one app, both in memory and in files through
 * LocalIOControl. run copies the request into private fields and resolves the app, then dispatches
 * on changetype and modifytype. The public methods read their inputs from those fields, so they
 * depend on run having filled them first. Results go into mRecvInfo2701. For module changes, the
 * whole flow is re-serialized and saved after the operation, whether it succeeded or not.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CIRData;

namespace CIRComm
{
    /// <summary>
    /// 流程及模块的新增、删除、修改
    /// </summary>
    public class LocalDeal2701 : ILocalDeal
    {
        /// <summary>
        /// These fields hold the request values copied by run. appobject is the app resolved from
        /// appname; AddFlow, DelFlow and DelModul use it directly.
        /// </summary>
        private string appname;
        private string flowname;
        private string newname;
        private string oldname;
        private CData_App appobject;
        private string xmlinfo;

        /// <summary>
        /// 生成未被占用的流程ID
        /// </summary>
        /// <returns></returns>
        private int GenNewFlowFromLocalBase()
        {
            // Finds the smallest positive ID not used by any flow from GetAllCData_Flow,
            // rescanning the whole list for each candidate. With IDs 1, 2 and 4 in use, it tries
            // 1, then 2, and returns 3.
            List<CData_Flow> flowlist = LocalDealGlobal.CIRData.GetAllCData_Flow();
            bool isfree = false;
            int tmpid = 1;
            while (true)
            {
                isfree = true;
                for (int i = 0; i < flowlist.Count; i++)
                {
                    if (tmpid == flowlist[i].FlowID)
                    {
                        isfree = false;
                        break;
                    }
                }
                if (isfree)
                {
                    break;
                }
                else
                {
                    tmpid++;
                }
            }
            return tmpid;
        }

        /// <summary>
        /// 新增流程
        /// </summary>
        /// <returns></returns>
        public ERetCode AddFlow()
        {
            //生成新流程的ID

            CData_Flow flow = null;
            // An empty flowname lets the container choose the name. On success the chosen name is
            // read back from flow.FlowName.
            if (!string.IsNullOrEmpty(flowname))
            {
                flow = appobject.DataContainer_Flow.Create(flowname);
            }
            else
            {
                flow = appobject.DataContainer_Flow.Create();
            }
            if (flow == null)
            {
                CommInfo.mRecvInfo2701.XYM = ERetCode.failed;
                CommInfo.mRecvInfo2701.retmsg = "新增" + flowname + "流程失败";
                return ERetCode.failed;
            }
            // The ID is assigned after Create, so it comes from the scan over existing flows
            // rather than from the container. It is put in the reply as newflowid before the
            // default module is added.
            flow.FlowID = GenNewFlowFromLocalBase();
            CommInfo.mRecvInfo2701.newflowid = flow.FlowID;
            //默认生成一个模块
            ERetCode ret = AddModul(flow);
            // AddModul names the first module from the request's newname and writes newname and
            // XYM into the reply. On success, newname is then overwritten with the flow name, so
            // the reply carries the flow name, not the module name.
            if (ret == ERetCode.success)
            {
                CommInfo.mRecvInfo2701.newname = flow.FlowName;
                CommInfo.mRecvInfo2701.XYM = ERetCode.success;
            }
            // The flow XML is saved whatever AddModul returned. ret carries that result back to
            // the caller.
            string xmlstr=LocalDealGlobal.CIRData.ParFlowFile.ConvertToXML(flow);
            LocalIOControl.SaveFlowConf(appname, flow.FlowID,xmlstr);
            return ret;
        }

        /// <summary>
        /// 新增模块
        /// </summary>
        /// <param name="flow"></param>
        /// <returns></returns>
        public ERetCode AddModul(CData_Flow flow)
        {
            CData_Modul Modul = null;
            // An empty newname lets the container name the module. The module file is then written
            // under the name actually assigned.
            if (string.IsNullOrEmpty(newname))
            {
                Modul = flow.DataContainer_Modul.Create();
            }
            else
            {
                Modul = flow.DataContainer_Modul.Create(newname);
            }
            if (Modul == null)
            {
                CommInfo.mRecvInfo2701.XYM = ERetCode.failed;
                CommInfo.mRecvInfo2701.retmsg = "新增模块失败";
                return ERetCode.failed;
            }
            // Writes only the module's own file, under the flow's ID. The flow file is saved by
            // the caller: AddFlow, or the modulechange branch of run.
            LocalIOControl.SaveModule(appname, flow.FlowID, Modul.ModulName, Modul.XMLString);
            CommInfo.mRecvInfo2701.newname = Modul.ModulName;
            CommInfo.mRecvInfo2701.XYM = ERetCode.success;
            return ERetCode.success;
        }

        /// <summary>
        /// 更新流程
        /// </summary>
        /// <returns></returns>
        public ERetCode UpDateFlow()
        {
            // oldflow is found by oldname, the flow's current name. newflow is parsed from the
            // submitted XML only as a source of values. The old object is updated in place, so its
            // FlowID and its module list stay as they are.
            CData_Flow  oldflow= LocalDealGlobal.CIRData.GetDataObject_Flow(appname, oldname);
            CData_Flow  newflow= LocalDealGlobal.CIRData.ParFlowFile.ConvertFromXML(xmlinfo);
            if (newflow == null||oldflow==null)
            {
                CommInfo.mRecvInfo2701.XYM = ERetCode.failed;
                return ERetCode.failed;
            }
            // The submitted XML is written to the flow file before any change in memory. If the
            // save fails, the in-memory flow is left untouched.
            if (!LocalIOControl.SaveFlowConf(appname, oldflow.FlowID, xmlinfo))
            {
                CommInfo.mRecvInfo2701.XYM = ERetCode.failed;
                CommInfo.mRecvInfo2701.retmsg = "保存流程文件失败";
                return ERetCode.failed;
            }
            oldflow.DateType = newflow.DateType;
            oldflow.FlowName = newflow.FlowName;
            // The start module is resolved by name among oldflow's own modules, so it refers to an
            // object already in this flow rather than one from the parsed copy.
            oldflow.StartModul=oldflow.DataContainer_Modul.GetByName(newflow.StartModul.ModulName);
            oldflow.State = newflow.State;
            // Flow parameters are replaced as a whole. The old list is cleared, and each parameter
            // of the parsed flow is copied field by field into a StructPara and added. If the XML
            // has no parameters, the flow ends up with none.
            oldflow.DataContainer_FlowPara.List.Clear();
            StructPara sEditPara;
            for (int i = 0; i < newflow.DataContainer_FlowPara.List.Count; i++)
            {
                sEditPara.ParaName = newflow.DataContainer_FlowPara.List[i].ParaName;
                sEditPara.ParaValue = newflow.DataContainer_FlowPara.List[i].ParaValue;
                sEditPara.ParaType = newflow.DataContainer_FlowPara.List[i].Type;
                sEditPara.IsEncryption = newflow.DataContainer_FlowPara.List[i].IsEncryption;
                oldflow.DataContainer_FlowPara.Add(sEditPara);
            }
            CommInfo.mRecvInfo2701.XYM = ERetCode.success;
            return ERetCode.success;
        }

        /// <summary>
        /// 更新模块信息
        /// </summary>
        /// <returns></returns>
        public ERetCode UpdateModul()
        {
            // The flow is found by flowname and the module by oldname. newname and xmlinfo become
            // the module's name and content.
            CData_Flow flow = LocalDealGlobal.CIRData.GetDataObject_Flow(appname, flowname);
            if (flow==null)
            {
                CommInfo.mRecvInfo2701.XYM = ERetCode.failed;
                return ERetCode.failed;
            }
            CData_Modul module = flow.DataContainer_Modul.GetByName(oldname);
            if (module == null)
            {
                CommInfo.mRecvInfo2701.XYM = ERetCode.failed;
                return ERetCode.failed;
            }
            // On a rename, the old module file is deleted before the file under the new name is
            // saved. With equal names, only SaveModule runs.
            if (newname!=oldname)//修改了模块名称，先删除原来的
            {
                LocalIOControl.DeleModule(appname, flow.FlowID,oldname);
            }
            LocalIOControl.SaveModule(appname, flow.FlowID, newname,xmlinfo);
            module.ModulName = newname;
            module.XMLString = xmlinfo;
            CommInfo.mRecvInfo2701.XYM = ERetCode.success;
            return ERetCode.success;
        }

        /// <summary>
        /// 删除流程
        /// </summary>
        /// <returns></returns>
        public ERetCode DelFlow()
        {
            // Looks the flow up by name in this app. It deletes the flow's modules one by one,
            // then the flow file, then the flow object.
            CData_Flow flow = appobject.DataContainer_Flow.GetByName(flowname);
            if (flow == null)
            {
                CommInfo.mRecvInfo2701.XYM = ERetCode.failed;
                return ERetCode.failed;
            }
            // Always takes index 0, because each successful DelModul removes that module from the
            // list. The loop ends when the list is empty, or returns at the first failure and
            // leaves the flow and its remaining modules in place.
            while (0 < flow.DataContainer_Modul.List.Count)
            {
                ERetCode ret;
                ret = DelModul(flowname, flow.DataContainer_Modul.List[0].ModulName);
                if (ret != ERetCode.success)
                {
                    return ret;
                }
            }
            // The flow file is removed before the flow object is dropped from the app's container.
            LocalIOControl.DeleFlowConf(appname, flow.FlowID);
            appobject.DataContainer_Flow.Delete(flow);
            CommInfo.mRecvInfo2701.XYM = ERetCode.success;
            return ERetCode.success;
        }

        /// <summary>
        /// 删除模块
        /// </summary>
        /// <param name="flowname"></param>
        /// <param name="modulname"></param>
        /// <returns></returns>
        public ERetCode DelModul(string flowname, string modulname)
        {
            //首先检查是否存在可以删除的流程
            CData_Flow flow = appobject.DataContainer_Flow.GetByName(flowname);
            // flowname here is the parameter, which hides the field of the same name.
            if (flow == null)
            {
                CommInfo.mRecvInfo2701.XYM = ERetCode.failed;
                return ERetCode.failed;
            }
            CData_Modul modul = flow.DataContainer_Modul.GetByName(modulname);
            if (modul == null)
            {
                CommInfo.mRecvInfo2701.XYM = ERetCode.failed;
                return ERetCode.failed;
            }
            // The module file is deleted before the in-memory module is removed from the flow.
            LocalIOControl.DeleModule(appname, flow.FlowID, modulname);
            flow.DataContainer_Modul.Delete(modul);
            CommInfo.mRecvInfo2701.XYM = ERetCode.success;
            return ERetCode.success;
        }

        public void run()
        {
            // Request values are copied into fields first. Every method below reads its inputs
            // from these fields, not from mSendInfo2701.
            appname = CommInfo.mSendInfo2701.appname;
            flowname = CommInfo.mSendInfo2701.flowname;
            newname = CommInfo.mSendInfo2701.newname;
            oldname = CommInfo.mSendInfo2701.oldname;
            xmlinfo = CommInfo.mSendInfo2701.xmlinfo;

            // An unknown app stops the request here with failed and no message.
            appobject = LocalDealGlobal.CIRData.GetDataObject_App(appname);
            if (appobject == null)
            {
                CommInfo.mRecvInfo2701.XYM = ERetCode.failed;
                return;
            }
            // For flowchange, a modifytype other than add, delete or update changes nothing and
            // sets no result.
            if (CommInfo.mSendInfo2701.changetype == EChangType.flowchange)
            {
                //新增流程
                if (CommInfo.mSendInfo2701.modifytype == EModiType.add)
                {
                    AddFlow();
                }
                else if (CommInfo.mSendInfo2701.modifytype == EModiType.delete)
                {
                    DelFlow();
                }
                else if (CommInfo.mSendInfo2701.modifytype == EModiType.update)
                {
                    UpDateFlow();
                }
            }
            else if (CommInfo.mSendInfo2701.changetype == EChangType.modulechange)
            {
                // The flow is resolved from appobject for every module operation. UpdateModul
                // resolves it again through the global lookup by appname and flowname.
                CData_Flow flow = appobject.DataContainer_Flow.GetByName(flowname);
                if (flow == null)
                {
                    CommInfo.mRecvInfo2701.XYM = ERetCode.failed;
                    return;
                }
                //module的操作
                if (CommInfo.mSendInfo2701.modifytype == EModiType.add)
                {
                    AddModul(flow);

                }
                else if (CommInfo.mSendInfo2701.modifytype == EModiType.delete)
                {
                    // A module delete takes the module's name from newname, not oldname.
                    DelModul(flowname,newname);
                }
                else if (CommInfo.mSendInfo2701.modifytype == EModiType.update)
                {
                    UpdateModul();

                }
                //保存更新后的XML
                string xmlstr = LocalDealGlobal.CIRData.ParFlowFile.ConvertToXML(flow);
                // Runs after any module operation, including a failed one. It writes the flow XML
                // with the flow's current module list.
                LocalIOControl.SaveFlowConf(appname, flow.FlowID, xmlstr);
            }
        }
    }
}
