/*
 * Compiles one flow. Each module goes through the shared CIRModulCompile, and the jobs of all
 * modules are gathered into one list. Flow-wide rules are then checked: a start module must be set
 * and must not be included, job names must be unique across modules, and include targets must
 * exist, must not be the including module and may be referenced at most once. Modules that are
 * never used get a warning. Errors go to the shared error container and progress lines go to the
 * compile log, ending with a count summary. mFlow and mFlowAllJobList are per-call state, and the
 * private checks depend on Compile having set them in its fixed order.
 */
using System.Collections.Generic;
using System.Linq;
using CIRPub;

namespace CIRData
{
    /// <summary>
    /// Reuses one module compiler for every module, so only one module's job tree exists in it at
    /// any time.
    /// </summary>
    public class CIRFlowCompile
    {
        private CDataContainer_CompileErrInfo mErrInfoContainer;
        private CData_CompileInfo mCompileInfo;
        private CIRModulCompile mCIRModulCompile;
        /// <summary>
        /// All three dependencies are shared with the caller, so errors and log lines written here
        /// appear in the caller's containers.
        /// </summary>
        public CIRFlowCompile(CDataContainer_CompileErrInfo errinfo, CData_CompileInfo mdataCompileInfo, CIRModulCompile mcIRModulCompile)
        {
            mErrInfoContainer = errinfo;
            mCIRModulCompile = mcIRModulCompile;
            mCompileInfo = mdataCompileInfo;
            mFlowTree = new CTreeList<CData_Job>();
        }
        /// <summary>
        /// Flow currently being compiled, set at the start of Compile and read by every private
        /// check.
        /// </summary>
        private CData_Flow mFlow;
        private CTreeList<CData_Job> mFlowTree;
        //解析所有流程模块
        private void CompileModul()
        {
            // Clears jobs left over from a previous flow before collecting this flow's modules.
            mFlowAllJobList.Clear();
            for (int i = 0; i < mFlow.DataContainer_Modul.List.Count; i++)
            {
                mCompileInfo.Add(mFlow.FlowName, "开始编译模块" + mFlow.DataContainer_Modul.List[i].ModulName, 2);
                // The module compiler's result is not checked here; the jobs it returns are
                // collected either way.
                mCIRModulCompile.Compile(mFlow.DataContainer_Modul.List[i]);
                mFlowAllJobList.AddRange(mCIRModulCompile.GetJobList());
                // Resets the include link so that CheckIncludeNode starts from a clean state and
                // links from an earlier compile are not taken as references.
                mFlow.DataContainer_Modul.List[i].LastModul = null;
            }
        }
        //检查任务名称重复
        private void CheckName()
        {
            // Compares each unordered pair once (j starts after i). Three jobs sharing one name
            // therefore give three errors: pairs (0,1), (0,2) and (1,2).
            for (int i = 0; i < mFlowAllJobList.Count; i++)
            {
                CData_Job row = mFlowAllJobList[i];
                if (row == null)
                {
                    continue;
                }
                for (int j = i + 1; j < mFlowAllJobList.Count; j++)
                {
                    CData_Job row1 = mFlowAllJobList[j];
                    if (row1 == null)
                    {
                        continue;
                    }
                    if (row.Name == row1.Name)
                    {
                        // The error is attached to the first job's module and line and names the
                        // second job's module and line.
                        mErrInfoContainer.Add(row.ModulObject, row.Lineno, EComileInfoType.Error, "节点" + row.Name + "与模块" + row1.ModulObject.ModulName + "中" + row1.Lineno.ToString() + "行任务Name重复");
                    }
                }
            }
        }
        //检查includeed类型节点
        private void CheckIncludeNode()
        {
            // An include job's Name is read as the name of the module it pulls in.
            for (int i = 0; i < mFlowAllJobList.Count; i++)
            {
                if (mFlowAllJobList[i] != null && mFlowAllJobList[i].TypeName == "include")
                {
                    CData_Modul mod = mFlow.DataContainer_Modul.GetByName(mFlowAllJobList[i].Name);
                    //判断是否存在相应的模块
                    if (mod == null)
                    {
                        mErrInfoContainer.Add(mFlowAllJobList[i].ModulObject, mFlowAllJobList[i].Lineno, EComileInfoType.Error, "任务为Include节点，但不存在相应的引用子模块");
                        continue;
                    }
                    //判断并为该模块指定所属模块
                    if (mod == mFlowAllJobList[i].ModulObject)
                    {
                        // A self-include does not set LastModul, so unless the module is the start
                        // module it is also reported as unused below.
                        mErrInfoContainer.Add(mFlowAllJobList[i].ModulObject, mFlowAllJobList[i].Lineno, EComileInfoType.Error, "任务为Include节点，不能应用自身模块");
                    }
                    else if (mod.LastModul != null)
                    {
                        mErrInfoContainer.Add(mod, 0, EComileInfoType.Error, "模块" + mod.ModulName + "被" + mod.LastModul.ModulName + "、" + mFlowAllJobList[i].ModulObject.ModulName + "等模块多重引用");
                    }
                    else
                    {
                        // Records the first includer. For example, if A includes B and C then also
                        // includes B, B.LastModul is A and the second reference is reported above.
                        mod.LastModul = mFlowAllJobList[i].ModulObject;
                    }
                }
            }
            // Any module that no include reached and that is not the start module is defined but
            // unused. This is a warning, so it does not add to the error count.
            for (int i = 0; i < mFlow.DataContainer_Modul.List.Count; i++)
            {
                CData_Modul row = mFlow.DataContainer_Modul.List[i];
                if ((row.LastModul == null) && (row != mFlow.StartModul))
                {
                    mErrInfoContainer.Add(row, 0, EComileInfoType.Warnning, "该模块在流程中定义，但未使用");
                }
            }
        }
        //每个流程必须有且仅有一个主模块
        private void CheckMainModul()
        {
            // With no start module there is no module or line to attach the error to, so an entry
            // is built directly for the flow. AppName and FlowName are filled so the summary below
            // counts it.
            if (mFlow.StartModul == null)
            {
                CIRData_CompileErrInfo tmp = new CIRData_CompileErrInfo();
                tmp.DataObject = mFlow;
                tmp.AppName = mFlow.AppName;
                tmp.FlowName = mFlow.FlowName;
                tmp.InfoType = EComileInfoType.Error;
                tmp.Message = "流程未设置启动模块";
                mErrInfoContainer.Add(tmp);
            }
            else
            {
                // Include jobs that resolve to the start module are errors, because the start
                // module may not be pulled into another module.
                for (int i = 0; i < mFlowAllJobList.Count; i++)
                {
                    if (mFlowAllJobList[i] != null && mFlowAllJobList[i].TypeName == "include")
                    {
                        CData_Modul mod = mFlow.DataContainer_Modul.GetByName(mFlowAllJobList[i].Name);
                        // A null lookup never equals the non-null StartModul, so includes with a
                        // missing target are left to CheckIncludeNode.
                        if (mod == mFlow.StartModul)
                        {
                            mErrInfoContainer.Add(mFlowAllJobList[i].ModulObject, mFlowAllJobList[i].Lineno, EComileInfoType.Error, "任务为Include节点，不能引用主模块");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Must run as a unit: CompileModul fills the job list and resets LastModul, and the three
        /// checks after it depend on both.
        /// </summary>
        public void Compile(CData_Flow flow)
        {
            // The private checks read mFlow, so it has to be set before any of them runs.
            mFlow = flow;
            //清理该flow数据
            mErrInfoContainer.ClearByDataObject(flow);
            // Errors already stored for this flow object are removed first, so only this run's
            // flow-level findings remain against it.
            mCompileInfo.Add(mFlow.FlowName, "------准备编译流程" + mFlow.FlowName + "-------", 5);
            mFlowTree.Clear();
            //编译所有子模块
            CompileModul();
            //检查主模块
            CheckMainModul();
            //检查是否有任务Name重复
            CheckName();
            //检查Include模块
            CheckIncludeNode();
            //显示错误与警告数量
            int cnterr = mErrInfoContainer.List.Where(j => j.AppName == flow.AppName && j.FlowName == flow.FlowName && j.InfoType == EComileInfoType.Error).ToList().Count;
            // Counts every entry in the shared container whose AppName and FlowName match this
            // flow. For example, 2 errors and 1 warning appear in the summary line below as 2 and
            // 1.
            int cntwarnning = mErrInfoContainer.List.Where(j => j.AppName == flow.AppName && j.FlowName == flow.FlowName && j.InfoType == EComileInfoType.Warnning).ToList().Count;
            mCompileInfo.Add(mFlow.FlowName, "-------------------------------------------------------------", 0);
            mCompileInfo.Add(mFlow.FlowName, "   流程" + mFlow.FlowName + "编译完成 -- " + cnterr.ToString() + "个错误，" + cntwarnning.ToString() + "个警告", 0);
            mCompileInfo.Add(mFlow.FlowName, "-------------------------------------------------------------", 0);
            mCompileInfo.Add(mFlow.FlowName, "", 3);
        }

        /// <summary>
        /// All jobs of the flow in module order, rebuilt by CompileModul on each Compile.
        /// </summary>
        private List<CData_Job> mFlowAllJobList = new List<CData_Job>();
    }
}
