/*
 * Adapts a job's AgentID text to an integer property-grid value: index n stands for entry n+1 of
 * the global control-node list, so entry 0 is never chosen. SetValue turns the job's agent name
 * into an index on load. The Flag and Value setters turn the index back into a name and assign the
 * whole pair to the job's AgentID, whose setter compares it with the old pair and raises the
 * change.
 */
namespace Designer
{
    using CIRData;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;

    [TypeConverter(typeof(JobSpellingConverter))]
    public class SpellingAgentID : SpellingIntBase
    {
        private CAttrValue<string> agentid;

        /// <summary>
        /// Example: id 0 gives list[1].Name; with 4 entries ids 0 to 2 are valid, and id 3 or any
        /// negative id gives an empty string.
        /// </summary>
        public string GetValueByID(int id)
        {
            CDataContainer_CtlNode container = Global.CIRData.DataContainer_CtlNode;
            List<CData_CtlNode> list = container.List;
            if ((id < 0) || ((id + 1) > (list.Count - 1)))
            {
                return "";
            }
            return list[id + 1].Name;
        }

        /// <summary>
        /// Scans from entry 1 and returns i - 1; a name that matches nothing also yields 0, the
        /// same index as entry 1.
        /// </summary>
        public int GetIDValueByName(string name)
        {
            CDataContainer_CtlNode container = Global.CIRData.DataContainer_CtlNode;
            List<CData_CtlNode> list = container.List;
            for (int i = 1; i < list.Count; i++)
            {
                if (list[i].Name == name)
                {
                    return (i - 1);
                }
            }
            return 0;
        }

        [Description("属性标志"), ReadOnly(false)]
        public override EValueFlag Flag
        {
            get
            {
                return base.Flag;
            }
            // The base flag is updated first, and the pair is then rebuilt from base.mAttrValue,
            // so the stored name matches the current index.
            set
            {
                base.Flag = value;
                this.agentid.vflag = base.mAttrValue.vflag;
                this.agentid.value = this.GetValueByID(base.mAttrValue.value);
                base.mJob.AgentID = this.agentid;
            }
        }

        [ReadOnly(false), Description("执行代理"), TypeConverter(typeof(PropertyGridComboBoxItemAgentID))]
        public override int Value
        {
            get
            {
                return base.Value;
            }
            // Same order as the Flag setter: base value first, then the name looked up from that
            // index and written to the job.
            set
            {
                base.Value = value;
                this.agentid.vflag = base.mAttrValue.vflag;
                this.agentid.value = this.GetValueByID(base.mAttrValue.value);
                base.mJob.AgentID = this.agentid;
            }
        }

        /// <summary>
        /// base.SetValue runs first; the index and flag it leaves are then overwritten from the
        /// job's AgentID.
        /// </summary>
        public override void SetValue(CData_Job job)
        {
            base.SetValue(job);
            base.mAttrValue.value = this.GetIDValueByName(base.mJob.AgentID.value);
            base.mAttrValue.vflag = base.mJob.AgentID.vflag;
        }
    }
}
