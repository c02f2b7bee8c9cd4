/*
 * Shows a job's MaxNum as an integer property-grid entry. The Flag and Value setters run the base
 * setter first, then copy the base's mAttrValue into mJob.MaxNum. SetValue loads mAttrValue from
 * the job after the base has bound it.
 */
using System.ComponentModel;
using CIRData;

namespace Designer
{
    [TypeConverter(typeof(JobSpellingConverter))]
    public class SpellingMaxNum : SpellingIntBase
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
                // Writes mAttrValue, not the incoming flag, so the job gets whatever number the
                // base setter left after the flag change.
                mJob.MaxNum = mAttrValue;
            }
        }

        [ReadOnly(false)]
        [Description("错误最大重调次数")]
        public override int Value
        {
            get { return base.Value; }
            set 
            {
                base.Value = value;
                mJob.MaxNum = mAttrValue;
            }
        }

        public override void SetValue(CData_Job job)
        {
            base.SetValue(job);
            // Must follow base.SetValue, which is what assigns mJob here.
            mAttrValue = mJob.MaxNum;
        }
    }
}
