/*
 * Represents one flow: its name, description, run state, job limit, start module, chosen date
 * parameter and sub-flow flag. It also holds a module container and a parameter container, both of
 * which take this flow as owner. Most setters compare the new value with the old one, build an
 * EventFlowFieldValueChangeArgs with the field id and both values, and raise FlowChanged, but only
 * while IsFlowChangeEventActive is true, which it is not until a caller sets it. DateType and
 * WorkDateParaName both repair the stored date parameter name when it is not among the flow's date
 * parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CIRPub;

using CIRResources;

namespace CIRData
{
    /// <summary>
    /// 工程Flow中的元素.
    /// </summary>
    public class CData_Flow
    {

        private string mFlowName;
        private int mFlowID;

        /// <summary>
        /// Owning flow container. When it is null, AppName falls back to InitAppName, and FlowName
        /// changes skip both the duplicate check and the event.
        /// </summary>
        private CDataContainer_Flow mParent;

        private CDataContainer_Para mDataContainer_FlowPara;

        private CDataContainer_Modul mDataContainer_Modul;

        /// <summary>
        /// Defaults to false, so no FlowChanged events are raised until IsFlowChangeEventActive is
        /// set.
        /// </summary>
        private bool mIsFlowChangeEventActive;

        /// <summary>
        /// Holds the name of the selected date parameter, not an index; DateType converts it to and
        /// from a position in DateParaList.
        /// </summary>
        private string mDateType;

        /// <summary>
        /// May point at a module that no longer belongs to this flow, which is why StartModul
        /// checks it with IsThisFlow on every read.
        /// </summary>
        private CData_Modul mStartModul;

        private bool mIsCheckOut;

        public string InitAppName { get; set; }
        /// <summary>
        /// Reads through the parent container when there is one, so InitAppName matters only for a
        /// flow with no parent.
        /// </summary>
        public string AppName
        {
            get
            {
                if (mParent == null)
                {
                    return InitAppName;
                }

                return mParent.AppName;
            }
        }
        public int FlowID
        {
            get { return mFlowID; }
            set { mFlowID = value; }
        }

        /// <summary>
        /// 是否被CheckOut.
        /// </summary>
        public bool IsCheckOut
        {
            get { return mIsCheckOut; }

            set
            {
                mIsCheckOut = value;

            }

        }
        /// <summary>
        /// Flow名字.
        /// </summary>
        public string FlowName
        {
            get { return mFlowName; }
            set
            {
                String.IsNullOrEmpty(value);
                // The value is trimmed before any check, so "  A  " is stored as "A". A trimmed
                // name longer than the limit is dropped silently and the old name is kept.
                string s1 = value.Trim();
                if (s1.Length > CIRFlowFieldLen.M_FLEN_FLOWINFO_Name)
                {
                    return;
                }
               
                // An equal trimmed value does nothing. An empty name, or one already used by
                // another flow in the parent container, shows a message and keeps the old name.
                if (s1 != mFlowName)
                {
                    if (String.IsNullOrEmpty(s1))
                    {
                        CIRMessageBox.ShowInfo("流程名称不能为空");
                        return;
                    }
                    if (mParent != null)
                    {
                        if (mParent.GetByName(s1) != null)
                        {
                            CIRMessageBox.ShowInfo("流程名称不能与该工程下其它流程名称重复");
                            return;
                        }
                    }
                    else
                    {
                        // Without a parent container the name is taken as given, with no duplicate
                        // check and no FlowChanged event.
                        mFlowName =s1;
                        return;
                    }
                    EventFlowFieldValueChangeArgs args = new EventFlowFieldValueChangeArgs();
                    args.FlowFieldID = EFlowFieldID.FlowName;
                    args.NewValue = s1;
                    args.OldValue = mFlowName;
                    mFlowName = s1;
                    if ((FlowChanged != null) && (mIsFlowChangeEventActive == true))
                        FlowChanged(this, args);
                }
            }
        }

        /// <summary>
        /// Flow描述.
        /// </summary>
        public string Desc
        {
            get
            {
                return mDesc;
            }
            set
            {
                String.IsNullOrEmpty(value);
                // Same trim and length rule as FlowName, but an empty description is accepted and
                // there is no duplicate check.
                string s1 = value.Trim();
                if (s1.Length > CIRFlowFieldLen.M_FLEN_FLOWINFO_Desc)
                {
                    return;
                }

                if (s1 != mDesc)
                {
                    EventFlowFieldValueChangeArgs args = new EventFlowFieldValueChangeArgs();
                    args.FlowFieldID = EFlowFieldID.Desc;
                    args.NewValue = s1;
                    args.OldValue = mDesc;
                    mDesc = s1;
                    if ((FlowChanged != null) && (mIsFlowChangeEventActive == true))
                        FlowChanged(this, args);
                }
            }
        }

        /// <summary>
        /// True only while the parent container's List still holds this object.
        /// CDataContainer_CompileErrInfo.ClearByDataObject uses it to drop records of removed
        /// flows.
        /// </summary>
        public bool IsInContainer
        {
            get
            {
                if (Parent == null)
                {
                    return false;
                }
                if (Parent.List.IndexOf(this)>=0)
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Starts as fstQuit, so MoniRunState gives the quit label until State is set.
        /// </summary>
        private EFlowState mState = EFlowState.fstQuit;

        public EFlowState State
        {
            get
            {
                return mState;
            }
            set
            {
                // There is no equality check, so assigning the current state again still raises
                // FlowChanged while events are active.
                EventFlowFieldValueChangeArgs args = new EventFlowFieldValueChangeArgs();
                args.FlowFieldID = EFlowFieldID.State;
                args.NewValue = value;
                args.OldValue = mState;                
                mState = value;
                if ((FlowChanged != null) && (mIsFlowChangeEventActive == true))
                    FlowChanged(this, args);

                
            }
        }

        public string MoniRunState
        {
            get
            {
                                
                return RunStateToMoniRunState(State);
            }
        }

        /// <summary>
        /// Maps each listed EFlowState to a display label; any other value gives an empty string.
        /// </summary>
        private  string RunStateToMoniRunState(EFlowState state)
        {
            string strState = string.Empty;

            switch (state)
            {
                case EFlowState.fstInit: strState = "初始化"; break;
                case EFlowState.fstPause: strState = "暂停"; break;
                case EFlowState.fstRunning: strState = "正运行"; break;
                case EFlowState.fstBeginning: strState = "正在开始"; break;
                case EFlowState.fstEndding: strState = "正在结束"; break;
                case EFlowState.fstIdle: strState = "空闲"; break;
                case EFlowState.fstQuit: strState = "已退出"; break;
                case EFlowState.fstEnd: strState = "已结束"; break;
                case EFlowState.fstQuitting: strState = "正在退出"; break;
                case EFlowState.fstLock: strState = "锁定"; break;
                default:;break;
            }

            return strState;
        }

        private string mDesc = string.Empty;

        /// <summary>
        /// Defaults to 10. The setter ignores unchanged values and values below 1, so setting 0
        /// leaves 10 in place.
        /// </summary>
        private int mMaxJob = 10;

        public int MaxJob
        {
            get
            {
                return mMaxJob;
            }
            set
            {
                if (value == mMaxJob)
                {
                    return;
                }
                if (value < 1)
                {
                    return;
                }

                EventFlowFieldValueChangeArgs args = new EventFlowFieldValueChangeArgs();
                args.FlowFieldID = EFlowFieldID.MaxJob;
                args.NewValue = value;
                args.OldValue = mMaxJob;
                mMaxJob = value;
                if ((FlowChanged != null) && (mIsFlowChangeEventActive == true))
                    FlowChanged(this, args);

            }
        }

        public bool IsFlowChangeEventActive
        {
            get { return mIsFlowChangeEventActive; }
            set { mIsFlowChangeEventActive = value; }
        }

        /// <summary> 父亲. </summary>
        public CDataContainer_Flow Parent
        {
            get
            {
                return mParent;
            }
            set
            {
                mParent = value;
            }
        }

        //事件.
        public event System.EventHandler FlowChanged;

        public CData_Modul StartModul
        {
            get
            {
                // A stored module that still belongs to this flow wins. Otherwise a flow with
                // exactly one module adopts that module as start module, without raising
                // FlowChanged. With zero or several modules the result is null.
                if (mDataContainer_Modul.IsThisFlow(mStartModul))
                {
                    return mStartModul;
                }

                if (mDataContainer_Modul.List.Count == 1)
                {
                    mStartModul = mDataContainer_Modul.List[0]; 
                    return mStartModul;
                }

                return null;
            }
            set
            {
                // Modules that IsThisFlow rejects are ignored, and so is reassigning the current
                // module.
                if (!mDataContainer_Modul.IsThisFlow(value))
                {
                    return;
                }

                if (mStartModul == value)
                {
                    return;
                }
                EventFlowFieldValueChangeArgs args = new EventFlowFieldValueChangeArgs();
                args.FlowFieldID = EFlowFieldID.StartModul;
                args.NewValue = value;
                args.OldValue = mStartModul;
                mStartModul = value;
                if ((FlowChanged != null) && (mIsFlowChangeEventActive == true))
                    FlowChanged(this, args);
            }
        }
        /// <summary> 任务日类型. </summary>
        /// 
        public int DateType
        {
            get
            {
                // Returns the position of mDateType in DateParaList. When the name is missing,
                // mDateType is reset to the first date parameter and 0 is returned, so the getter
                // needs at least one date parameter; the sysdate entry seeded by the parameter
                // container supplies one. For example, date parameters [sysdate, EndDate] with
                // mDateType EndDate give 1.
                int i = DateParaList.IndexOf(mDateType);
                if (i < 0)
                {
                    i = 0;
                    mDateType = DateParaList[0];
                }
                return i;
            }
            set
            {
                // The value is an index into DateParaList and is stored as the parameter's name.
                // For example, 1 with [sysdate, EndDate] stores EndDate and raises FlowChanged
                // with EndDate as NewValue.
                string s = DateParaList[value];
                if (DateParaList == null)
                {
                    s = DateParaList[0];
                }
                if (mDateType == s)
                {
                    return;
                }

                EventFlowFieldValueChangeArgs args = new EventFlowFieldValueChangeArgs();
                args.FlowFieldID = EFlowFieldID.DateType;
                args.NewValue = s;
                args.OldValue = mDateType;
                mDateType = s;
                if ((FlowChanged != null) && (mIsFlowChangeEventActive == true))
                    FlowChanged(this, args);
            }
        }
        public string WorkDateParaName
        {
            get
            {
                // Returns mDateType only when it names a current date parameter.
                for (int k = 0; k < DateParaList.Count; k++)
                {
                    if (DateParaList[k] == mDateType)
                    {
                        return mDateType;
                    }
                }

                //如果为找到 ，则设置mDateType ，这种情况为 配置文件里 工程的参数中的日类型为动态参数或者时间参数
                mDateType = "sysdate";

                return mDateType;
            }
            set
            {
                // Stores the name unchecked and raises no event; the getters validate it on their
                // next read.
                mDateType = value;
            }
        }
        private bool mIsSubFlow;

        public bool IsSubFlow
        {
            get
            {
                return mIsSubFlow;
            }
            set
            {
                if (value == mIsSubFlow)
                {
                    return;
                }

                EventFlowFieldValueChangeArgs args = new EventFlowFieldValueChangeArgs();
                args.FlowFieldID = EFlowFieldID.IsSubFlow;
                args.NewValue = value;
                args.OldValue = mIsSubFlow;
                mIsSubFlow = value;
                if ((FlowChanged != null) && (mIsFlowChangeEventActive == true))
                    FlowChanged(this, args);

               
            }

        }

        public List<string> DateParaList
        {
            get
            {
                // Rebuilt on every read from the parameters whose Type is date, in container
                // order. The indexes that DateType uses follow this order, so adding or removing a
                // date parameter can shift them.
                IEnumerable<string> list = from c in mDataContainer_FlowPara.List
                                           where c.Type == ParaType.date
                                           select c.ParaName;
                return list.ToList<string>();
            }
        }

        public CDataContainer_Modul DataContainer_Modul
        {
            get { return mDataContainer_Modul; }
        }
        public CDataContainer_Para DataContainer_FlowPara
        {
            get { return mDataContainer_FlowPara; }
        }

        /// <summary>
        /// 构造函数.
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="name"></param>
        public CData_Flow(CDataContainer_Flow parent, string name)
        {
            mParent = parent;
            mFlowName = name;
            // Both containers are built with this flow as owner, which makes the parameter
            // container seed sysdate; mDateType then points at it.
            mDataContainer_Modul = new CDataContainer_Modul(this);
            mDataContainer_FlowPara = new CDataContainer_Para(this);
            mDateType = "sysdate";
            // This equals the field's default, so the setter returns early and no event fires.
            IsSubFlow = false;           
        }

        /// <summary>The name a grid shows for the flow.</summary>
        public override string ToString()
        {
            return FlowName;
        }

        /// <summary>
        /// 构造函数.
        /// </summary>
        public CData_Flow()
        {
            // Leaves the parent, name and mDateType null. AppName then returns InitAppName, and
            // the first DateType read resets the date name to the first date parameter.
            mDataContainer_Modul = new CDataContainer_Modul(this);
            mDataContainer_FlowPara = new CDataContainer_Para(this);
            IsSubFlow = false;
        }
    }
}
