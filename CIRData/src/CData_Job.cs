/*
 * Holds one job-tree node's editable attributes, compiler results and run-time state, and sends
 * each tracked change through private setters. Those setters drop oversize strings, ignore writes
 * that change nothing, and pass the field ID with the new and old value to the owning container.
 * Names and text are plain strings, while the inheritable attributes are value/flag pairs whose
 * flag starts as vfDefault and becomes vfInherit when a child copies them. The module and its
 * application, flow and module names resolve through an explicitly assigned module first and the
 * container's module second, and the parent job is read from the tree node. Inherit builds an
 * unattached child pre-filled from the inheritable pairs.
 */
using System;
using CIRPub;

namespace CIRData
{
    /// <summary>
    /// One node of a module's job tree: a job, a serial or parallel group, a comment or the XML
    /// declaration. Setters of the fields a user edits raise the container's JobChanged when the
    /// value changes; the fields the compilers compute (NodeID, Lineno, GXLean, Pos) do not.
    /// </summary>
    public class CData_Job
    {
        #region 私有变量
        /// <summary>
        /// Owning container; while it is null, setters still store values but OnJobChanged raises
        /// nothing.
        /// </summary>
        private CDataContainer_Job mParent;
        private CData_Modul mModulObject;
        /// <summary>
        /// Tree position; ParentJob reads this node's parent, so a job with no tree node, or at the
        /// top level, has no parent job.
        /// </summary>
        private CTreeListNode<CData_Job> mTreeNode;

        private string mName = string.Empty;
        private string mTypeName = string.Empty;
        private string mProgName = string.Empty;
        private string mDesc = string.Empty;
        private string mComment = string.Empty;
        private string mGXLean = string.Empty;
        private int mNodeID;
        private int mLineno;
        private CPoint mPos;

        /// <summary>
        /// A job nobody has run yet is jrsINIT (未运行), the state the simulator waits for.
        /// </summary>
        private EJobRunState mRunState = EJobRunState.jrsINIT;
        private EJobNodeAttr mNodeAttr = EJobNodeAttr.jnaJobNode;
        private EJobRunAttr mRunAttr = EJobRunAttr.jraJobNode;
        private DateTime mStartTime;
        private DateTime mEndTime;
        private bool mIsPause;
        private bool mIsEnable = true;
        private bool mIsPeriodEnb = true;

        /// <summary>
        /// Each string pair starts as an empty value flagged vfDefault.
        /// </summary>
        private CAttrValue<string> mAgentID = NewStr();
        private CAttrValue<string> mDateType = NewStr();
        private CAttrValue<string> mIgnoreErr = NewStr();
        private CAttrValue<string> mLean = NewStr();
        private CAttrValue<string> mOstr = NewStr();
        private CAttrValue<string> mPeriod = NewStr();
        private CAttrValue<string> mPara = NewStr();
        private CAttrValue<string> mExpPara = NewStr();
        private CAttrValue<string> mMoniTitle = NewStr();
        private CAttrValue<string> mCondition = NewStr();
        /// <summary>
        /// These three int pairs have no initializer, so they start at the type's default value
        /// rather than through NewStr.
        /// </summary>
        private CAttrValue<int> mAddLimtValue;
        private CAttrValue<int> mCycle;
        private CAttrValue<int> mMaxNum;
        #endregion

        /// <summary>
        /// The compilers compare these values with Equals, so they start as "" rather than null.
        /// </summary>
        private static CAttrValue<string> NewStr()
        {
            CAttrValue<string> value = new CAttrValue<string>();
            value.value = string.Empty;
            value.vflag = EValueFlag.vfDefault;
            return value;
        }

        /// <summary>
        /// Packs the field ID, new value and old value into an EventJobFieldValueChangeArgs and
        /// hands it to the container with this job as sender; a job with no container reports
        /// nothing.
        /// </summary>
        private void OnJobChanged(EJobFieldID id, object newvalue, object oldvalue)
        {
            if (mParent != null)
            {
                EventJobFieldValueChangeArgs e = new EventJobFieldValueChangeArgs();
                e.JobFieldID = id;
                e.NewValue = newvalue;
                e.OldValue = oldvalue;
                mParent.OnJobChanged(this, e);
            }
        }

        /// <summary>
        /// Stores a string field: trimmed when trim is set, dropped silently when longer than len,
        /// and JobChanged raised when the value changed.
        /// </summary>
        private void SetString(ref string field, string value, int len, bool trim, EJobFieldID id)
        {
            // Trimming happens before the length check, so "  ab  " with len 2 is stored as "ab".
            // Null and empty skip both steps and are stored as given, so null written over an
            // empty field replaces it and raises the event.
            string newvalue = value;
            if (!string.IsNullOrEmpty(newvalue))
            {
                if (trim)
                    newvalue = newvalue.Trim();
                if (newvalue.Length > len)
                    return;
            }
            // The comparison uses the trimmed value, so writing " x" over "x" changes nothing and
            // raises no event.
            if (newvalue == field)
                return;
            string oldvalue = field;
            field = newvalue;
            OnJobChanged(id, newvalue, oldvalue);
        }

        /// <summary>
        /// The length limit applies only to the value part, and a null value skips it. A pair
        /// counts as unchanged only when both value and flag match, so changing just the flag, with
        /// the same text, still stores the pair and raises the event.
        /// </summary>
        private void SetAttr(ref CAttrValue<string> field, CAttrValue<string> value, int len, EJobFieldID id)
        {
            if (value.value != null && value.value.Length > len)
                return;
            if (value.value == field.value && value.vflag == field.vflag)
                return;
            CAttrValue<string> oldvalue = field;
            field = value;
            OnJobChanged(id, value, oldvalue);
        }

        /// <summary>
        /// Same rule as the string pair but with no length limit: value and flag must both match
        /// for the write to be skipped.
        /// </summary>
        private void SetAttr(ref CAttrValue<int> field, CAttrValue<int> value, EJobFieldID id)
        {
            if (value.value == field.value && value.vflag == field.vflag)
                return;
            CAttrValue<int> oldvalue = field;
            field = value;
            OnJobChanged(id, value, oldvalue);
        }

        #region 所属
        /// <summary>
        /// 作业所属的容器
        /// </summary>
        public CDataContainer_Job Parent
        {
            get { return mParent; }
            set { mParent = value; }
        }

        /// <summary>
        /// 作业所属的模块: the one set by the compiler, else the container's module.
        /// </summary>
        public CData_Modul ModulObject
        {
            // Returns the module set directly (Inherit passes it on to children), else the
            // container's Parent, else null when the job is in no container.
            get
            {
                if (mModulObject != null)
                    return mModulObject;
                if (mParent != null)
                    return mParent.Parent;
                return null;
            }
            set { mModulObject = value; }
        }

        /// <summary>
        /// 父作业(组)，顶层节点为null
        /// </summary>
        public CData_Job ParentJob
        {
            get
            {
                if (mTreeNode == null || mTreeNode.Parent == null)
                    return null;
                return mTreeNode.Parent.Data;
            }
        }

        internal CTreeListNode<CData_Job> TreeNode
        {
            get { return mTreeNode; }
            set { mTreeNode = value; }
        }

        /// <summary>
        /// AppName, FlowName and ModulName go through ModulObject and are null when no module can
        /// be resolved.
        /// </summary>
        public string AppName
        {
            get { return ModulObject == null ? null : ModulObject.AppName; }
        }

        public string FlowName
        {
            get { return ModulObject == null ? null : ModulObject.FlowName; }
        }

        public string ModulName
        {
            get { return ModulObject == null ? null : ModulObject.ModulName; }
        }
        #endregion

        #region 作业属性
        public string Name
        {
            get { return mName; }
            // Names are trimmed and limited by CIRJobNodeFieldLen; a value over its limit leaves
            // the old name in place.
            set { SetString(ref mName, value, CIRJobNodeFieldLen.M_FLEN_Node_NodeName, true, EJobFieldID.Name); }
        }

        public string TypeName
        {
            get { return mTypeName; }
            set { SetString(ref mTypeName, value, CIRJobNodeFieldLen.M_FLEN_Node_TypeName, false, EJobFieldID.TypeName); }
        }

        public string ProgName
        {
            get { return mProgName; }
            set { SetString(ref mProgName, value, CIRJobNodeFieldLen.M_FLEN_Node_ProgName, false, EJobFieldID.ProgName); }
        }

        public string Desc
        {
            get { return mDesc; }
            set { SetString(ref mDesc, value, CIRJobNodeFieldLen.M_FLEN_Node_JobDesc, true, EJobFieldID.Desc); }
        }

        /// <summary>
        /// Text of a comment node, or the content of the XML declaration.
        /// </summary>
        public string Comment
        {
            get { return mComment; }
            // int.MaxValue disables the length check, so any comment text is kept; AgentID,
            // IgnoreErr and DateType use the same unlimited bound.
            set { SetString(ref mComment, value, int.MaxValue, false, EJobFieldID.Comment); }
        }

        public CAttrValue<string> MoniTitle
        {
            get { return mMoniTitle; }
            set { SetAttr(ref mMoniTitle, value, CIRJobNodeFieldLen.M_FLEN_Node_MoniTitle, EJobFieldID.MoniTitle); }
        }

        public CAttrValue<string> Para
        {
            get { return mPara; }
            set { SetAttr(ref mPara, value, CIRJobNodeFieldLen.M_FLEN_Node_Para, EJobFieldID.Para); }
        }

        public CAttrValue<string> ExpPara
        {
            get { return mExpPara; }
            set { SetAttr(ref mExpPara, value, CIRJobNodeFieldLen.M_FLEN_Node_ExpPara, EJobFieldID.ExpPara); }
        }

        public CAttrValue<string> AgentID
        {
            get { return mAgentID; }
            set { SetAttr(ref mAgentID, value, int.MaxValue, EJobFieldID.AgentID); }
        }

        public CAttrValue<string> IgnoreErr
        {
            get { return mIgnoreErr; }
            set { SetAttr(ref mIgnoreErr, value, int.MaxValue, EJobFieldID.IgnoreErr); }
        }

        public CAttrValue<string> Lean
        {
            get { return mLean; }
            set { SetAttr(ref mLean, value, CIRJobNodeFieldLen.M_FLEN_Node_Lean, EJobFieldID.Lean); }
        }

        public CAttrValue<string> Ostr
        {
            get { return mOstr; }
            set { SetAttr(ref mOstr, value, CIRJobNodeFieldLen.M_FLEN_Node_Ostr, EJobFieldID.Ostr); }
        }

        public CAttrValue<string> Period
        {
            get { return mPeriod; }
            set { SetAttr(ref mPeriod, value, CIRJobNodeFieldLen.M_FLEN_Node_Period, EJobFieldID.Period); }
        }

        public CAttrValue<string> DateType
        {
            get { return mDateType; }
            set { SetAttr(ref mDateType, value, int.MaxValue, EJobFieldID.DateType); }
        }

        public CAttrValue<string> Condition
        {
            get { return mCondition; }
            set { SetAttr(ref mCondition, value, CIRJobNodeFieldLen.M_FLEN_Node_Condition, EJobFieldID.Condition); }
        }

        public CAttrValue<int> AddLimtValue
        {
            get { return mAddLimtValue; }
            set { SetAttr(ref mAddLimtValue, value, EJobFieldID.AddLimtValue); }
        }

        public CAttrValue<int> Cycle
        {
            get { return mCycle; }
            set { SetAttr(ref mCycle, value, EJobFieldID.Cycle); }
        }

        public CAttrValue<int> MaxNum
        {
            get { return mMaxNum; }
            set { SetAttr(ref mMaxNum, value, EJobFieldID.MaxNum); }
        }

        /// <summary>
        /// NodeAttr and RunAttr change without raising JobChanged; the designer's count panel
        /// groups nodes by NodeAttr.
        /// </summary>
        public EJobNodeAttr NodeAttr
        {
            get { return mNodeAttr; }
            set { mNodeAttr = value; }
        }

        public EJobRunAttr RunAttr
        {
            get { return mRunAttr; }
            set { mRunAttr = value; }
        }
        #endregion

        #region 编译结果
        public int NodeID
        {
            get { return mNodeID; }
            set { mNodeID = value; }
        }

        /// <summary>
        /// Line of the job in the module XML.
        /// </summary>
        public int Lineno
        {
            get { return mLineno; }
            set { mLineno = value; }
        }

        /// <summary>
        /// NodeIDs of the jobs this job waits for, each followed by a comma ("3,7,").
        /// </summary>
        public string GXLean
        {
            get { return mGXLean; }
            set { mGXLean = value; }
        }

        public CPoint Pos
        {
            get { return mPos; }
            set { mPos = value; }
        }
        #endregion

        #region 运行状态
        /// <summary>
        /// In this region only RunState and IsPause raise JobChanged, and only when the new value
        /// differs; IsEnable, IsPeriodEnb, the times and the monitoring counters are plain stores.
        /// </summary>
        public EJobRunState RunState
        {
            get { return mRunState; }
            set
            {
                if (value == mRunState)
                    return;
                EJobRunState oldvalue = mRunState;
                mRunState = value;
                OnJobChanged(EJobFieldID.RunState, value, oldvalue);
            }
        }

        public bool IsPause
        {
            get { return mIsPause; }
            set
            {
                if (value == mIsPause)
                    return;
                bool oldvalue = mIsPause;
                mIsPause = value;
                OnJobChanged(EJobFieldID.IsPause, value, oldvalue);
            }
        }

        public bool IsEnable
        {
            get { return mIsEnable; }
            set { mIsEnable = value; }
        }

        /// <summary>
        /// Whether the job's date check (period) is in force.
        /// </summary>
        public bool IsPeriodEnb
        {
            get { return mIsPeriodEnb; }
            set { mIsPeriodEnb = value; }
        }

        public DateTime StartTime
        {
            get { return mStartTime; }
            set { mStartTime = value; }
        }

        public DateTime EndTime
        {
            get { return mEndTime; }
            set { mEndTime = value; }
        }

        // 监控信息
        public int AvgCostTime { get; set; }
        public int LastCostTime { get; set; }
        public int CurrCostTime { get; set; }
        public int RunResult { get; set; }
        public int ReNum { get; set; }
        #endregion

        /// <summary>
        /// A new child of this node: the inheritable values are copied and marked vfInherit, the
        /// rest starts empty. The child belongs to no container yet, so no event is raised.
        /// </summary>
        public CData_Job Inherit()
        {
            // Name, TypeName, ProgName, Desc, Comment, the compiler results and the run state are
            // not copied, so the child starts with empty strings, jrsINIT and jnaJobNode. Only the
            // directly set module is copied, not one reached through the container, so a parent
            // whose module comes from its container gives a child with no module until the child
            // joins a container.
            CData_Job job = new CData_Job();
            job.mMoniTitle = InheritOf(mMoniTitle);
            job.mPara = InheritOf(mPara);
            job.mExpPara = InheritOf(mExpPara);
            job.mAgentID = InheritOf(mAgentID);
            job.mLean = InheritOf(mLean);
            job.mOstr = InheritOf(mOstr);
            job.mPeriod = InheritOf(mPeriod);
            job.mDateType = InheritOf(mDateType);
            job.mCondition = InheritOf(mCondition);
            job.mAddLimtValue = InheritOf(mAddLimtValue);
            job.mMaxNum = InheritOf(mMaxNum);
            job.mCycle = InheritOf(mCycle);
            job.mIgnoreErr = InheritOf(mIgnoreErr);
            job.mModulObject = mModulObject;
            return job;
        }

        /// <summary>
        /// Sets the flag to vfInherit whatever it was, vfDefault included, and returns the pair for
        /// the child's field.
        /// </summary>
        private static CAttrValue<T> InheritOf<T>(CAttrValue<T> value)
        {
            value.vflag = EValueFlag.vfInherit;
            return value;
        }
    }
}
