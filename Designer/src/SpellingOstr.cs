/*
 * Exposes a job's Ostr string as an editable property-grid item whose value can also be edited
 * through a dialog. SetValue runs the base setup, then loads mAttrValue from the job's Ostr. Both
 * setters let the base class handle the new value first, then copy mAttrValue back to the job's
 * Ostr, so changing either the flag or the value writes to the job.
 */
using CIRData;
using System.Drawing.Design;
using System.ComponentModel;

namespace Designer
{
    /// <summary>
    /// 任务Ostr属性
    /// </summary>
    [TypeConverter(typeof(JobSpellingConverter))]
    public class SpellingOstr : SpellingStringBase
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
                mJob.Ostr = mAttrValue;
            }
        }

        /// <summary>
        /// 属性值
        /// </summary>
        [Description("属性值，点击按钮可通过对话框编辑该属性")]
        [ReadOnly(false)]
        [Editor(typeof(PropertyGridItemOstr), typeof(UITypeEditor))]
        public override string Value
        {
            get
            {
                return base.Value;
            }
            set
            {
                base.Value = value;
                mJob.Ostr = mAttrValue;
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
            mAttrValue = mJob.Ostr;
        }
    }
}
