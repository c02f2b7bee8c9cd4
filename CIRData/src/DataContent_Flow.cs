/*
 * Keeps the flows of one application in a list. Create and Delete raise FlowCountChanged with an
 * EventFlowCountChangedArgs, and names stay unique across the list. Create returns null for a
 * taken name, the private Add throws for an empty or taken name, and the public Add skips such
 * flows silently and raises no event. Open seeds fixed flows for two specific application names,
 * but only while the state is ostClose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CIRPub;

namespace CIRData
{
    /// <summary>
    /// Carries the field that changed together with its old and new values.
    /// </summary>
    public class EventFlowFieldValueChangeArgs : EventArgs
    {
        public EFlowFieldID FlowFieldID { get; set; }
        public object NewValue { get; set; }
        public object OldValue { get; set; }
    }
    /// <summary>
    /// Sent with FlowCountChanged. Because the event is a plain EventHandler, handlers receive it
    /// as EventArgs and need a cast to read the change type and flow.
    /// </summary>
    public class EventFlowCountChangedArgs : EventArgs
    {
        public EFlowChangeType FlowChangeType { get; set; }
        public CData_Flow ChangeFlow { get; set; }
    }

    public class CDataContainer_Flow
    {
        private List<CData_Flow> mList;
        private EOptionState mOptionState;
        CData_App mParent;
        /// <summary>
        /// 流程数量发生变化事件
        /// </summary>
        public event EventHandler FlowCountChanged;
        /// <summary>
        /// 激发流程变化事件
        /// </summary>
        /// <param name="type">变化类型</param>
        /// <param name="flow">发生变化的流程节点</param>
        private void OnFlowCountChanged(EFlowChangeType type, CData_Flow flow)
        {
            // Handlers run synchronously before the caller continues; with none attached, nothing
            // happens.
            EventFlowCountChangedArgs e = new EventFlowCountChangedArgs();
            e.ChangeFlow = flow;
            e.FlowChangeType = type;
            if (FlowCountChanged != null)
            {
                FlowCountChanged(this, e);
            }
        }


        /// <summary>
        /// 获取数据状态标识
        /// </summary>
        public EOptionState OptionState
        {
            get
            {
                return mOptionState;
            }
        }
        /// <summary>
        /// 获取数据父对象
        /// </summary>
        public CData_App Parent
        {
            get
            {
                return mParent;
            }
        }
        /// <summary>
        /// 获取流程数据所属应用名称
        /// </summary>
        public string AppName
        {
            get
            {
                if (mParent == null) return null;
                return mParent.AppName;
            }
        }
        /// <summary>
        /// 获取流程数据列表
        /// </summary>
        public List<CData_Flow> List
        {
            get
            {
                // Returns the live list, so changes made through it skip the name checks and raise
                // no event.
                return mList;
            }
        }
        /// <summary>
        /// 通过ID获取对应流程数据
        /// </summary>
        /// <param name="id">ID信息</param>
        /// <returns></returns>
        public CData_Flow GetByID(int id)
        {
            return mList.FirstOrDefault(c => c.FlowID == id);
        }
        /// <summary>
        /// 通过流程数据名称匹配
        /// </summary>
        /// <param name="name">流程名</param>
        /// <returns></returns>
        public CData_Flow GetByName(string name)
        {
            // Uses an exact, case-sensitive comparison and returns null when no flow has the name.
            return mList.FirstOrDefault(c => c.FlowName == name);
        }
        /// <summary>
        /// 删除流程数据列表中的流程数据
        /// </summary>
        /// <param name="flow">待删除的流程数据</param>
        public void Delete(CData_Flow flow)
        {
            mList.Remove(flow);
            // The event fires while flow.Parent still points here, so handlers can reach the
            // container; the parent is cleared afterwards.
            OnFlowCountChanged(EFlowChangeType.Delete, flow);
            flow.Parent = null;
        }
        /// <summary>
        /// 创建Flow
        /// </summary>
        /// <returns></returns>
        public CData_Flow Create()
        {
            string flowname = GenNewFlowName();
            return Add(flowname);
        }
        /// <summary>
        /// 通过流程名称创建Flow
        /// </summary>
        /// <param name="flowname">流程名称</param>
        /// <returns></returns>
        public CData_Flow Create(string flowname)
        {
            // A taken name yields null here rather than the exception Add would throw, but an
            // empty name still throws from Add.
            if (this.GetByName(flowname) != null) return null;
            return Add(flowname);
        }
        /// <summary>
        /// 创建Flow
        /// </summary>
        /// <param name="flowname">流程数据名称</param>
        /// <returns></returns>
        private CData_Flow Add(string flowname)
        {
            if (PubBase.base_StrLen(flowname) <= 0)
            {
                throw new CIRException("应用工程下流程名称不能为空", EExcptionType.etNormal);
            }
            if (this.GetByName(flowname) != null)
            {
                throw new CIRException("流程名称" + flowname + "重复", EExcptionType.etNormal);
            }
            CData_Flow flow = new CData_Flow(this, flowname);
            flow.IsFlowChangeEventActive = true;
            mList.Add(flow);
            // The event fires after the flow is in the list, so handlers already see it through
            // List.
            OnFlowCountChanged(EFlowChangeType.Add, flow);
            return flow;
        }
        /// <summary>
        /// 创建新的唯一名称的流程数据
        /// </summary>
        /// <returns></returns>
        string GenNewFlowName()
        {
            string szFlowName = "";
            int nrst;
            int flownameId = 0;
            while (true)
            {
                nrst = 0;
                // Tries suffixes 0, 1, 2 and so on, returning the first unused name. With
                // App_Flow0 and App_Flow1 present, the result is App_Flow2. A null AppName makes
                // the prefix empty.
                szFlowName = AppName + "_Flow" + flownameId.ToString();
                for (int i = 0; i < mList.Count; i++)
                {
                    if (szFlowName == mList[i].FlowName)
                    {
                        nrst = 1;
                        break;
                    }
                }
                if (nrst == 0)
                    break;
                flownameId++;
            }
            return szFlowName;
        }

        /// <summary>
        /// 使用流程数据列表中的流程数据,添加新的流程数据到流程数据列表中,流程数据同时修改其父节点
        /// </summary>
        /// <param name="flow">流程数据</param>
        public void Add(CData_Flow flow)
        {
            // Empty and taken names are ignored without an error, and a flow added this way raises
            // no FlowCountChanged event.
            if (string.IsNullOrEmpty(flow.FlowName)) return;
            if (this.GetByName(flow.FlowName) != null) return;
            flow.Parent = this;
            flow.IsFlowChangeEventActive = true;
            mList.Add(flow);
        }

        /// <summary>
        /// 打开流程工程,初始化流程集合信息,生成流程数据列表,返回信息列表
        /// </summary>
        /// <returns></returns>
        public List<CData_Flow> Open()
        {
            // The constructor sets ostOpen, so in that state Open only returns the live list.
            if (mOptionState == EOptionState.ostClose)
            {
                // OCRM Flows
                if (mParent.AppName == "OCRM")
                {
                    CData_Flow f1 = new CData_Flow(this, "ocrmflow1");
                    mList.Add(f1);
                    f1 = new CData_Flow(this, "ocrmflow2");
                    mList.Add(f1);
                }
                else if (mParent.AppName == "ECIF")
                {
                    CData_Flow f1 = new CData_Flow(this, "ecifflow1");
                    mList.Add(f1);
                    f1 = new CData_Flow(this, "ecifflow2");
                    mList.Add(f1);
                }
                // Marking the state open keeps later calls from adding the fixed flows again.
                mOptionState = EOptionState.ostOpen;
            }
            return mList;
        }

        public CDataContainer_Flow(CData_App parent)
        {
            mParent = parent;
            mList = new List<CData_Flow>();
            mOptionState = EOptionState.ostOpen;
        }
    }
}
