/*
 * Holds the root data object that builds and owns the shared containers for control nodes, job
 * types, apps, compile errors, search results and the compile log, and hands those same instances
 * to the compile, control-config and flow-file helpers. Apps hold flows, flows hold modules and
 * modules hold jobs. The single-item lookups walk that chain and open each container on first use.
 * The GetAll methods flatten whatever the containers already hold without opening anything.
 * InitBaseData opens the control-node and job-type containers when the program starts.
 */
using System.Collections.Generic;
using System.Windows.Automation.Peers;

using CIRPub;
using CIRResources;

namespace CIRData
{
    public class CIRData
    {
        /// <summary>
        /// Opened by InitBaseData and also handed to CIRCompile and CIRParCTLConfig, so all three
        /// see the same control nodes.
        /// </summary>
        private CDataContainer_CtlNode mDataContainer_CtlNode;

        /// <summary>
        /// Shared with CIRCompile and CIRParCTLConfig, and also registered with
        /// SDataContainerJobType in the constructor.
        /// </summary>
        private CDataContainer_JobType mDataContainer_JobType;

        /// <summary>
        /// Top of the app, flow, module, job hierarchy. Lookups open it lazily; the GetAll methods
        /// read it as it stands.
        /// </summary>
        private CDataContainer_App mDataContainer_App;

        //编译信息列表.
        private CDataContainer_CompileErrInfo mCDataContainer_CompileErrInfo;

        //搜索结果列表.
        private CDataContainer_SearchResult mCDataContainer_SearchResult;

        /// <summary>
        /// Compile progress log shared with CIRCompile and exposed through MCompileInfo.
        /// </summary>
        private CData_CompileInfo mCompileInfo;

        /// <summary>
        /// Set to the same text in both the constructor and InitBaseData.
        /// </summary>
        private string mCIRName;

        /// <summary>
        /// Built over the shared error container, compile log, job-type and control-node
        /// containers, so its output is visible through this object's properties.
        /// </summary>
        private CIRCompile mCIRCompile;

        private CIRParCTLConfig mCIRParCTLConfig;

        private CIRParFlowFile mCIRParFlowFile;

        /// <summary>
        /// CIR Control Node container.        
        /// </summary>
        public CDataContainer_CtlNode DataContainer_CtlNode
        {
            get { return mDataContainer_CtlNode; }
        }

        /// <summary>
        /// CIR jobtype container.        
        /// </summary>
        public CDataContainer_JobType DataContainer_JobType
        {
            get { return mDataContainer_JobType; }
        }

        /// <summary>
        /// 编译信息.
        /// </summary>
        public CDataContainer_CompileErrInfo DataContainer_CompileErrInfo
        {
            get { return mCDataContainer_CompileErrInfo; }
        }

        public CData_CompileInfo MCompileInfo
        {
            get { return mCompileInfo; }
        }

        //搜索结果列表.
        public CDataContainer_SearchResult DataContainer_SearchResult
        {
            get { return mCDataContainer_SearchResult; }
        }

        /// <summary>
        /// CIR App container.        
        /// </summary>
        public CDataContainer_App DataContainer_App
        {
            get { return mDataContainer_App; }
        }

        /// <summary>
        /// CIR data name.
        /// </summary>
        public string CIRName
        {
            get { return mCIRName; }
            
        }

        /// <summary>
        /// 编译功能.
        /// </summary>
        public CIRCompile CIRCompile
        {
            get { return mCIRCompile; }
        }

        
        /// <summary>
        /// 配置文件.
        /// </summary>
        public CIRParCTLConfig ParCTLConfig
        {
            get { return mCIRParCTLConfig; }
        }

        /// <summary>
        /// 工程文件.
        /// </summary>
        public CIRParFlowFile ParFlowFile
        {
            get { return mCIRParFlowFile; }

         }

        /// <summary>
        /// Get a jobtype data object by jobtype name.
        /// </summary>
        /// <param name="name">> The jobtype name.</param>
        /// <returns></returns>
        public CData_JobType GetDataObject_JobType(string name)
        {
            // Containers load lazily: each lookup opens its container on first use while it is
            // still in the ostClose state.
            if (mDataContainer_JobType.OptionState == EOptionState.ostClose)
            {
                mDataContainer_JobType.Open();
            }
            return mDataContainer_JobType.GetByName(name);
        }

        public CData_CtlNode GetDataObject_CtlNode(string name)
        {
            if (mDataContainer_CtlNode.OptionState == EOptionState.ostClose)
            {
                mDataContainer_CtlNode.Open();
            }
            return mDataContainer_CtlNode.GetByName(name);
        }

        public CData_App GetDataObject_App(string name)
        {
            if (DataContainer_App.OptionState == EOptionState.ostClose)
            {
                DataContainer_App.Open();
            }
            return DataContainer_App.GetByName(name);

        }
         /// <summary>
        /// Get a Flow data object by appname and flowname.
        /// </summary>
        /// <param name="appname">> The app name.</param>
        /// <param name="flowname">> The flow name.</param>
        /// <returns></returns>
        public CData_Flow GetDataObject_Flow(string appname, string flowname)
        {
            // Reuses the app lookup, so the app container is opened if needed. A null at any level
            // ends the chain with null. For example, GetDataObject_Job("a","f","m","j") may open
            // up to four containers: apps, the flows of a, the modules of f and the jobs of m,
            // each only while it is still ostClose.
            CData_App objApp = GetDataObject_App(appname);
            if (objApp == null)
            {
                return null;
            }
            if (objApp.DataContainer_Flow.OptionState == EOptionState.ostClose)
            {
                objApp.DataContainer_Flow.Open();
            }
            
            return objApp.DataContainer_Flow.GetByName(flowname);
            
        }
        public CData_Modul GetDataObject_Modul(string appname, string flowname,string modulname)
        {
            // Builds on GetDataObject_Flow, which in turn builds on GetDataObject_App, so a
            // missing app or flow gives null here as well.
            CData_Flow objFlow = GetDataObject_Flow(appname,flowname);
            if (objFlow == null)
            {
                return null;
            }
            if (objFlow.DataContainer_Modul.OptionState == EOptionState.ostClose)
            {
                objFlow.DataContainer_Modul.Open();
            }
            return objFlow.DataContainer_Modul.GetByName(modulname);

        }
        public CData_Job GetDataObject_Job(string appname, string flowname, string modulname,string jobname)
        {
            // Last link of the lazy chain: app, then flow, then module, each opened on demand, and
            // only then the module's job container.
            CData_Modul objModul = GetDataObject_Modul(appname, flowname, modulname);
            if (objModul == null)
            {
                return null;
            }
            if (objModul.DataContainer_Job.OptionState == EOptionState.ostClose)
            {
                objModul.DataContainer_Job.Open();
            }
            return objModul.DataContainer_Job.GetByName(jobname);

        }
        /// <summary>
        /// Does not open the app container; if it is still closed, whatever its List holds at that
        /// moment is returned.
        /// </summary>
        public List<CData_App> GetAllCData_App()
        {
            return DataContainer_App.List;
        }
        public List<CData_Flow> GetAllCData_Flow()
        {
            List<CData_Flow> listflow = new List<CData_Flow>();
            // None of the nested flow containers is opened here, so an app whose flows were never
            // loaded adds only what its flow List currently holds.
            DataContainer_App.List.ForEach(a =>
                                               {
                                                   listflow.AddRange(a.DataContainer_Flow.List);
                                               }
                );
            return listflow;
        }
        public List<CData_Modul> GetAllCData_Modul()
        {
            List<CData_Modul> listmodul = new List<CData_Modul>();
            // Walks apps and then their flows in list order. The result is ordered by app, then
            // flow, then module.
            DataContainer_App.List.ForEach(a =>
                                               {
                                                   a.DataContainer_Flow.List.ForEach(f =>
                                                                                         {
                                                                                             listmodul.AddRange(f.DataContainer_Modul.List);
                                                                                         }                                                               
                                                       );
                                               }
                );
            return listmodul;      
           

         }
        public List<CData_Job> GetAllCData_Job()
        {
            List<CData_Job> listjob = new List<CData_Job>();
            DataContainer_App.List.ForEach(a =>
                                               {
                                                   a.DataContainer_Flow.List.ForEach(f =>
                                                  {
                                                      f.DataContainer_Modul.List.ForEach(m =>
                                                          {
                                                              // Jobs are collected through ToListNode rather than
                                                              // List, unlike the other levels.
                                                              listjob.AddRange(m.DataContainer_Job.ToListNode());
                                                          }             
                                                          );
                                                   }             
                                                       );
                               }
                );
            return listjob;      
         }
 

        /// <summary>
        /// Init basic data when program start.
        /// </summary>
        public  void InitBaseData()
        {
            // Opens both containers unconditionally, whereas the lookup methods check OptionState
            // first.
            mCIRName = "CIR调度平台";
            mDataContainer_CtlNode.Open();
            mDataContainer_JobType.Open();
        }

        public CIRData()
        {
            // Each container is given this root object at construction.
            mDataContainer_CtlNode = new CDataContainer_CtlNode(this);
            mDataContainer_JobType = new CDataContainer_JobType(this);

            // Registered immediately after creation, so the static holder refers to the very
            // instance this object owns.
            SDataContainerJobType.SetCDataContainer(mDataContainer_JobType);            
            mDataContainer_App = new CDataContainer_App(this);
            mCDataContainer_CompileErrInfo = new CDataContainer_CompileErrInfo();
            mCompileInfo = new CData_CompileInfo();
            mCDataContainer_SearchResult = new CDataContainer_SearchResult();
            // CIRCompile reports into the same error container and compile log that this object
            // exposes.
            mCIRCompile = new CIRCompile(mCDataContainer_CompileErrInfo,mCompileInfo, mDataContainer_JobType, mDataContainer_CtlNode);
            // The config parser receives the same control-node, job-type and app containers that
            // the lookups use.
            mCIRParCTLConfig = new CIRParCTLConfig(mDataContainer_CtlNode, mDataContainer_JobType, mDataContainer_App);
            mCIRParFlowFile = new CIRParFlowFile();
            mCIRName = "CIR调度平台";
        }
    }
}
