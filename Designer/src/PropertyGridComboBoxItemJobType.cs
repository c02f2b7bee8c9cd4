/*
 * Supplies the choices for a job's type field in the property grid. It fills the inherited _hash
 * with index-to-name pairs and sets ItemCount to the number of pairs. Group nodes get serial and
 * parallel. Include, flow, begin and end jobs can keep only their own type. Every other job gets
 * all registered job types except those six names.
 */
using CIRData;
using System.Collections.Generic;

namespace Designer
{
    public class PropertyGridComboBoxItemJobType : ComboBoxItemTypeConvert
    {
        private int count = 0;
        public int ItemCount
        {
            get
            {
                return count;
            }
        }
        public override void GetConvertHash()
        {
            // With no job selected, nothing is added and count keeps its previous value.
            CData_Job job = Global.MainForm.MAvalonDockCtl.MDockableContentProperty.SelectedObject as CData_Job;
            if (job == null)
            {
                return;
            }

            // Group nodes may only be serial or parallel, so the count is 2.
            if (job.NodeAttr == EJobNodeAttr.jnaGroupNode)
            {
                _hash.Add(0, "serial");
                _hash.Add(1, "parallel");
                count = 2;
                return;
            }

            if (job.TypeName == "include" ||
                job.TypeName == "flow" ||
                job.TypeName == "begin" ||
                job.TypeName == "end")
            {
                _hash.Add(0, job.TypeName);
                count = 1;
                return;
            }

            // Keys start at 0 and follow list order, skipping the reserved names. For example, the
            // types [serial, A, begin, B] give {0: A, 1: B} and a count of 2.
            count = 0;
            CDataContainer_JobType job_types = Global.CIRData.DataContainer_JobType;
            List<CData_JobType> list = job_types.List;
            foreach (CData_JobType item in list)
            {
                if (item.TypeName == "serial" ||
                    item.TypeName == "parallel" ||
                    item.TypeName == "include" ||
                    item.TypeName == "flow" ||
                    item.TypeName == "begin" ||
                    item.TypeName == "end")
                {
                    continue;
                }
                _hash.Add(count, item.TypeName);
                count++;
            }
        }
    }
}
