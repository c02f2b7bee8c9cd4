/*
 * Edits job.MoniTitle through the grid. SetValue binds the job through the base and then copies
 * the title into mAttrValue. Both setters let the base change mAttrValue before writing it back to
 * the job.
 */
using CIRData;
using System.ComponentModel;

namespace Designer
{
    /// <summary>
    /// 任务(组)节点监控标签属性
    /// </summary>
    [TypeConverter(typeof(JobSpellingConverter))]
    public class SpellingMoniTitle : SpellingStringBase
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
                // Needs a prior SetValue call, since mJob is dereferenced; the JobSettings getter
                // provides one.
                mJob.MoniTitle = mAttrValue;
            }
        }

        [ReadOnly(false)]
        [Description("任务(组)节点监控标签")]
        public override string Value
        {
            get
            {
                return base.Value;
            }
            set
            {
                base.Value = value;
                mJob.MoniTitle = mAttrValue;
            }
        }

        public override void SetValue(CData_Job job)
        {
            base.SetValue(job);
            mAttrValue = mJob.MoniTitle;
        }
    }
}
