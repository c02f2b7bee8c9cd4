/*
 * Exposes a job's ExpPara string as an editable property-grid item. SetValue runs the base setup,
 * then loads mAttrValue from the job's ExpPara. Both setters let the base class handle the new
 * value first, then copy mAttrValue as the base leaves it back to the job's ExpPara, so changing
 * either the flag or the value writes to the job.
 */
using CIRData;
using System.ComponentModel;

namespace Designer
{
    /// <summary>
    /// 任务ExpPara属性
    /// </summary>
    [TypeConverter(typeof(JobSpellingConverter))]
    public class SpellingExpPara : SpellingStringBase
    {
        #region Set Get

        /// <summary>
        /// 属性标志
        /// </summary>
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
                // Written back after the base setter so the job gets the value as the base class
                // leaves it.
                mJob.ExpPara = mAttrValue;
            }
        }

        /// <summary>
        /// 属性值
        /// </summary>
        [Description("属性值")]
        [ReadOnly(false)]
        public override string Value
        {
            get
            {
                return base.Value;
            }
            set
            {
                base.Value = value;
                mJob.ExpPara = mAttrValue;
            }
        }
        #endregion

        /// <summary>
        /// 设置任务
        /// </summary>
        /// <param name="job"></param>
        public override void SetValue(CData_Job job)
        {
            base.SetValue(job);
            // Reads mJob only after the base call, which runs first.
            mAttrValue = mJob.ExpPara;
        }
    }
}
