/*
 * Exposes a job's entry parameter string, Para, as an editable property-grid item. SetValue runs
 * the base setup, then loads mAttrValue from the job's Para. Both setters let the base class
 * handle the new value first, then copy mAttrValue back to the job's Para, so changing either the
 * flag or the value writes to the job.
 */
using CIRData;
using System.ComponentModel;

namespace Designer
{
    /// <summary>
    /// 任务程序入口参数属性
    /// </summary>
    [TypeConverter(typeof(JobSpellingConverter))]
    public class SpellingPara : SpellingStringBase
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
                mJob.Para = mAttrValue;
            }
        }

        /// <summary>
        /// 任务程序入口参数
        /// </summary>
        [ReadOnly(false)]
        [Description("任务程序入口参数")]
        public override string Value
        {
            get
            {
                return base.Value;
            }
            set
            {
                base.Value = value;
                mJob.Para = mAttrValue;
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
            mAttrValue = mJob.Para;
        }
    }
}
