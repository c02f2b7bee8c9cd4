/*************************************
 * 命名空间：Designer 
 * 
 * 文件描述：描述作业启动周期定义的属性格式
 * 
 * ***********************************/
using System.Windows.Controls;
using System.Windows.Forms;
using CIRData;
using WELVEMEX;
using System.ComponentModel;
using System.Drawing.Design;

namespace Designer
{
    /// <summary>
    /// 描述作业启动周期定义的属性格式
    /// </summary>
    [TypeConverter(typeof(Designer.JobSpellingConverter))]
    public class SpellingPeriod : SpellingStringBase
    {
        /// <summary>
        /// 标志(0/1/2) = (新增任务/修改任务/删除任务)
        /// </summary>
        [Description("属性标志"), ReadOnly(false)]
        public override EValueFlag Flag
        {
            // After the base class stores the flag, the held attribute value is written back to
            // the job's Period, so the grid edit reaches the job.
            set
            {
                base.Flag = value;
                this.mJob.Period = this.mAttrValue;
            }
            get
            {
                return base.Flag;
            }
        }

        /// <summary>
        /// 属性值
        /// </summary>
        [ReadOnly(false)]
        [Editor(typeof(PropertyGridItemPeriod), typeof(UITypeEditor))]
        [Description("属性值，点击按钮可通过对话框编辑该属性")]
        public override string Value
        {
            // The same write-back as for Flag: after the base stores the new value, mAttrValue is
            // copied into the job's Period.
            set
            {
                base.Value = value;
                this.mJob.Period = this.mAttrValue;
            }
            get
            {
                return base.Value;
            }
        }

        /// <summary>
        /// 设置显示的作业
        /// </summary>
        /// <param name="job"></param>
        public override void SetValue(CData_Job job)
        {
            // The base class binds the job first. Only then can mJob.Period be read, and it seeds
            // the value shown in the property grid.
            base.SetValue(job);
            this.mAttrValue = mJob.Period;
        }
    }
}
