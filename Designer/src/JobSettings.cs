/*
 * Presents one job in a PropertyGrid. The 基本属性 properties read and write the CData_Job directly,
 * and the read-only ones discard assignments. The 运行属性 properties each hand out one long-lived
 * Spelling* wrapper, which SetValue reloads from the job on every get. The constructor builds all
 * wrappers before any getter can run. It then looks up the job's flow and uses reflection to flip
 * the ReadOnly attribute of Name, JobDesc and ProgName, so the grid's editability follows the
 * flow's check-out state.
 */
using System;
using System.ComponentModel;
using System.Reflection;

using CIRData;

namespace Designer
{
    /// <summary>
    /// 任务节点属性. The property-grid object of a job that is not an include; each Spelling*
    /// property wraps one job attribute and writes changes straight back to the job.
    /// </summary>
    [DefaultProperty("Name")]
    public class JobSettings
    {
        /// <summary>
        /// Set once by the constructor and never replaced. Every property reads or writes this job,
        /// so it must not be null; the constructor already dereferences it when it looks up the
        /// flow.
        /// </summary>
        private CData_Job mJobObject;
        /// <summary>
        /// One wrapper per run attribute, created empty in the constructor and reused for the
        /// object's lifetime. A wrapper receives the job only when its property getter calls
        /// SetValue.
        /// </summary>
        private SpellingPara mPara;
        private SpellingExpPara mExpPara;
        private SpellingLean mLean;
        private SpellingOstr mOstr;
        private SpellingPeriod mPeriod;
        private SpellingDateType mDateType;
        private SpellingMaxNum mMaxNum;
        private SpellingIgnoreErr mIgnoreErr;
        private SpellingCycle mCycle;
        private SpellingAgentID mAgentID;
        private SpellingAddLimtValue mAddLimtValue;
        private SpellingCondition mCondition;
        private SpellingMoniTitle mMoniTitle;

        [Category("基本属性"), Description("应用工程名称【只读】"), ReadOnly(true)]
        public string AppName
        {
            get { return mJobObject.AppName; }
            // The empty setter discards any assignment, so the value stays whatever the job holds
            // even if the grid offered editing.
            set { }
        }

        [Description("流程名称【只读】"), Category("基本属性"), ReadOnly(true)]
        public string FlowName
        {
            get { return mJobObject.FlowName; }
            set { }
        }

        [Category("基本属性"), Description("模块名称【只读】"), ReadOnly(true)]
        public string ModulName
        {
            get { return mJobObject.ModulName; }
            set { }
        }

        [Category("基本属性"), Description("任务节点名称"), ReadOnly(false)]
        public string Name
        {
            get { return mJobObject.Name; }
            // Writes straight to the job. While the flow is not checked out, the constructor marks
            // this property read-only, so the grid does not offer the edit.
            set { mJobObject.Name = value; }
        }

        [Description("流程节点描述"), ReadOnly(false), Category("基本属性")]
        public string JobDesc
        {
            get { return mJobObject.Desc; }
            set { mJobObject.Desc = value; }
        }

        [Category("基本属性"), Description("任务节点程序类型"), ReadOnly(true)]
        public string TypeName
        {
            get { return mJobObject.TypeName; }
            set { }
        }

        [Category("基本属性"), Description("作业脚本文件名"), ReadOnly(false)]
        public string ProgName
        {
            get { return mJobObject.ProgName; }
            set { mJobObject.ProgName = value; }
        }

        // Each wrapper is refreshed from the job on every read, so the grid shows current values.
        [Category("运行属性"), Description("作业脚本参数。展开以编辑查看该属性"), ReadOnly(false)]
        public SpellingPara Para
        {
            // There is no setter, so the grid can only expand the wrapper and edit its members.
            // SetValue reloads it first, so values left from an earlier read are overwritten.
            get { mPara.SetValue(mJobObject); return mPara; }
        }

        [Category("运行属性"), Description("作业扩展参数。展开以编辑查看该属性"), ReadOnly(false)]
        public SpellingExpPara ExpPara
        {
            get { mExpPara.SetValue(mJobObject); return mExpPara; }
        }

        [Category("运行属性"), Description("依赖条件。展开以编辑查看该属性"), ReadOnly(false)]
        public SpellingLean Lean
        {
            get { mLean.SetValue(mJobObject); return mLean; }
        }

        [Category("运行属性"), Description("双向依赖。展开以编辑查看该属性"), ReadOnly(false)]
        public SpellingOstr Ostr
        {
            get { mOstr.SetValue(mJobObject); return mOstr; }
        }

        [Category("运行属性"), Description("运行周期。展开以编辑查看该属性"), ReadOnly(false)]
        public SpellingPeriod Period
        {
            get { mPeriod.SetValue(mJobObject); return mPeriod; }
        }

        [Category("运行属性"), Description("执行计划日期类型。展开以编辑查看该属性"), ReadOnly(false)]
        public SpellingDateType DateType
        {
            get { mDateType.SetValue(mJobObject); return mDateType; }
        }

        [Category("运行属性"), Description("错误最大重调次数。展开以编辑查看该属性"), ReadOnly(false)]
        public SpellingMaxNum MaxNum
        {
            get { mMaxNum.SetValue(mJobObject); return mMaxNum; }
        }

        [Category("运行属性"), Description("是否忽略错误。展开以编辑查看该属性"), ReadOnly(false)]
        public SpellingIgnoreErr IgnoreErr
        {
            get { mIgnoreErr.SetValue(mJobObject); return mIgnoreErr; }
        }

        [Category("运行属性"), Description("循环次数。展开以编辑查看该属性"), ReadOnly(false)]
        public SpellingCycle Cycle
        {
            get { mCycle.SetValue(mJobObject); return mCycle; }
        }

        [Category("运行属性"), Description("执行代理。展开以编辑查看该属性"), ReadOnly(false)]
        public SpellingAgentID AgentID
        {
            get { mAgentID.SetValue(mJobObject); return mAgentID; }
        }

        [Category("运行属性"), Description("加权值。展开以编辑查看该属性"), ReadOnly(false)]
        public SpellingAddLimtValue AddLimtValue
        {
            get { mAddLimtValue.SetValue(mJobObject); return mAddLimtValue; }
        }

        [Category("运行属性"), Description("执行条件。展开以编辑查看该属性"), ReadOnly(false)]
        public SpellingCondition Condition
        {
            get { mCondition.SetValue(mJobObject); return mCondition; }
        }

        [Category("运行属性"), Description("任务(组)节点监控标签。展开以编辑查看该属性"), ReadOnly(false)]
        public SpellingMoniTitle MoniTitle
        {
            get { mMoniTitle.SetValue(mJobObject); return mMoniTitle; }
        }

        //设置属性是否只读====================================//
        public void SetPropertyReadOnly(string propertyName, bool readOnly)
        {
            Type descriptor = typeof(ReadOnlyAttribute);
            PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(this);
            // pdc[propertyName] is null for a name that is not a property of this class, and
            // Attributes would then throw. The property must also declare its own ReadOnly
            // attribute, as all three edited here do.
            AttributeCollection att = pdc[propertyName].Attributes;
            FieldInfo fd = descriptor.GetField("isReadOnly", BindingFlags.Instance | BindingFlags.CreateInstance | BindingFlags.NonPublic);
            // Writes the private isReadOnly field of the attribute instance that TypeDescriptor
            // returns. Those instances are cached per type, so the flag applies to every
            // JobSettings, not just this one, until it is set again; the constructor therefore
            // sets it on each build, both to true and to false.
            fd.SetValue(att[descriptor], readOnly);
        }

        public JobSettings(CData_Job job)
        {
            mJobObject = job;
            mPara = new SpellingPara();
            mExpPara = new SpellingExpPara();
            mLean = new SpellingLean();
            mOstr = new SpellingOstr();
            mPeriod = new SpellingPeriod();
            mDateType = new SpellingDateType();
            mMaxNum = new SpellingMaxNum();
            mIgnoreErr = new SpellingIgnoreErr();
            mCycle = new SpellingCycle();
            mAgentID = new SpellingAgentID();
            mAddLimtValue = new SpellingAddLimtValue();
            mCondition = new SpellingCondition();
            mMoniTitle = new SpellingMoniTitle();

            // Name, description and program can be edited only while the flow is checked out.
            CData_Flow flow = Global.CIRData.GetDataObject_Flow(mJobObject.AppName, mJobObject.FlowName);
            // A flow that cannot be found counts as not checked out. Example: a flow found with
            // IsCheckOut true gives false, so the three properties become editable.
            bool readOnly = flow == null || !flow.IsCheckOut;
            this.SetPropertyReadOnly("Name", readOnly);
            this.SetPropertyReadOnly("JobDesc", readOnly);
            this.SetPropertyReadOnly("ProgName", readOnly);
        }
    }
}
