/*
 * Provides a job property-grid item for the job's date type, reusing SpellingStringBase for value
 * handling. After every Flag or Value change it writes mAttrValue back to mJob.DateType, and
 * SetValue loads the job's current date type into it.
 */
using System.ComponentModel;

using CIRPub;
using CIRData;
using WELVEMEX;
using CIRResources;
using System.Windows;
using System.Windows.Controls;

namespace Designer
{
    [TypeConverter(typeof(JobSpellingConverter))]
    public class SpellingDateType : SpellingStringBase
    {
        [System.ComponentModel.Description("属性标志"), ReadOnly(false)]
        public override EValueFlag Flag
        {
            set
            {
                // mAttrValue is copied after the base setter runs, so the job receives whatever
                // value the base left there.
                base.Flag = value;
                mJob.DateType = mAttrValue;
            }
            get
            {
                return base.Flag;
            }
        }
        [ReadOnly(false), Description("执行计划日期类型")]
        public override string Value
        {
            get
            {
                return base.Value;
            }

            set
            {
                base.Value = value;
                mJob.DateType = mAttrValue;
            }
        }
        public override void SetValue(CData_Job job)
        {
            base.SetValue(job);
            // The base call stores the job first, because mJob is read on the next line.
            mAttrValue = mJob.DateType;
        }
    }
}
