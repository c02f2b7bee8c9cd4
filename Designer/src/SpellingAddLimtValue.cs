/*
 * Property grid entry for a job's AddLimtValue, an integer shown with a floor of 10 and written
 * back to the job whenever its flag or value changes.
 */
using System.ComponentModel;
using CIRData;

namespace Designer
{
    [TypeConverter(typeof(JobSpellingConverter))]//作业向导的属性表中，必须使用此属性，否则会有问题
    public class SpellingAddLimtValue : SpellingIntBase
    {
        [Description("属性标志"), ReadOnly(false)]//在属性表中的描述信息
        public override EValueFlag Flag
        {
            get
            {
                return base.Flag;
            }
            set
            {
                base.Flag = value;
                mJob.AddLimtValue = mAttrValue; //记录显式属性的值，用于判断是否拼写字符串是否合法
            }
        }

        [Description("加权值")] // 属性表中的设置，用于显示该元素
        [ReadOnly(false)] // 设置该元素是否只读
        [DefaultValue(10)]
        public override int Value
        {
            get
            {
                // Values at or below 10 read as 10: a stored 5 shows 10, while a stored 15 shows
                // 15.
                return base.Value > 10 ? base.Value : 10;
            }
            set
            {
                base.Value = value;
                mJob.AddLimtValue = mAttrValue; //记录显式属性的值，用于判断是否拼写字符串是否合法
            }
        }

        /// <summary>
        /// 初始化时，显式属性的赋值
        /// </summary>
        /// <param name="job"></param>
        public override void SetValue(CData_Job job)
        {
            base.SetValue(job);
            // Loads the job's current value into the base-held mAttrValue after the base has taken
            // the job.
            mAttrValue = mJob.AddLimtValue;
        }
    }
}
