/*
 * Property-grid wrapper for a job's Lean value, built on SpellingStringBase. Both setters run the
 * base setter first and then copy mAttrValue into the job's Lean; SetValue works the other way and
 * loads mAttrValue from it.
 */
using CIRData;
using System.Windows.Forms.Design;
using System.ComponentModel;

namespace Designer
{
    [TypeConverter(typeof(JobSpellingConverter))]
    public class SpellingLean : SpellingStringBase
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
                mJob.Lean = mAttrValue;
            }
        }
        [ReadOnly(false), EditorAttribute(typeof(PropertyGridItemLean), typeof(System.Drawing.Design.UITypeEditor)), Description("属性值，点击按钮可通过对话框编辑该属性")]
        public override string Value
        {
            get
            {
                return base.Value;
            }
            set
            {
                base.Value = value;
                mJob.Lean = mAttrValue;
            }
        }
        /// <summary>
        /// Reads Lean from mJob, not from the argument, and only after base.SetValue has run with
        /// the job.
        /// </summary>
        public override void SetValue(CData_Job job)
        {
            base.SetValue(job);
            mAttrValue = mJob.Lean;
        }
    }
}
