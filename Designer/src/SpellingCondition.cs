/*
 * Edits job.Condition through the grid. SetValue lets the base bind the job, then loads the
 * condition into mAttrValue. Each setter lets the base update mAttrValue first and then copies it
 * to the job at once.
 */
using CIRData;
using System.ComponentModel;

namespace Designer
{
    /// <summary>
    /// 任务执行条件属性
    /// </summary>
    [TypeConverter(typeof(JobSpellingConverter))]
    public class SpellingCondition : SpellingStringBase
    {
        [Description("属性标志"), ReadOnly(false)]
        public override EValueFlag Flag
        {
            get
            {
                return base.Flag;
            }
            set
            {
                base.Flag = value;
                // mJob is used here, so SetValue must have run first; JobSettings calls it on
                // every read.
                mJob.Condition = mAttrValue;
            }
        }

        [ReadOnly(false)]
        [Description("执行条件")]
        public override string Value
        {
            get
            {
                return base.Value;
            }
            set
            {
                base.Value = value;
                mJob.Condition = mAttrValue;
            }
        }

        public override void SetValue(CData_Job job)
        {
            base.SetValue(job);
            mAttrValue = mJob.Condition;
        }
    }
}
