/*
 * Property grid entry for a job's IgnoreErr flag, stored as "Y" or "N" and shown through a combo
 * box converter as 是 or 否. Changing either the flag or the value writes mAttrValue back to the
 * job.
 */
using System.ComponentModel;
using CIRData;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using WELVEMEX;

namespace Designer
{
    [TypeConverter(typeof(JobSpellingConverter))]
    public class SpellingIgnoreErr : SpellingStringBase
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
                mJob.IgnoreErr = mAttrValue;
            }
        }

        [TypeConverter(typeof(PropertyGridComboBoxItemIgnoreErr))]
        [ReadOnly(false)]
        [Description("是否忽略错误")]
        public override string Value
        {
            get
            {
                string strValue = string.Empty;
                // Only exactly "Y" shows as 是; "N", null or any other text shows as 否.
                if ("Y" == base.Value)
                {
                    strValue = "是";
                }
                else
                {
                    strValue = "否";
                }

                return strValue;
            }
            set
            {
                // Accepts both the stored and the displayed form, so assigning the getter's output
                // back keeps the value; anything else, including null, becomes "N".
                if ("Y" == value || "是" ==value)
                {
                    base.Value = "Y";
                }
                else
                {
                    base.Value = "N";
                }

               
                mJob.IgnoreErr = mAttrValue;
            }
        }


        public override void SetValue(CData_Job job)
        {
            base.SetValue(job);
            mAttrValue = mJob.IgnoreErr;
        }

    }
}
