/*
 * Rebuilds the name choices for a property grid combo, but only when the selected object is an
 * include job. Otherwise the map stays empty and ItemCount is 0.
 */
using System.Collections.Generic;
using CIRData;

namespace Designer
{
    public class PropertyGridComboBoxItemName : ComboBoxItemTypeConvert
    {
        private int count = 0;
     
        public int ItemCount
        {
            get { return count; }
        }

        public override void GetConvertHash()
        {
            count = 0;
            _hash.Clear();
            CData_Job jop = Global.MainForm.MAvalonDockCtl.MDockableContentProperty.SelectedObject as CData_Job;
            if (jop == null)
                return;

            if (jop.TypeName != "include")
            {
                return;
            }

            // Three Parent hops reach the module container that owns the job.
            CDataContainer_Modul container = jop.Parent.Parent.Parent;
            // A job named X that matches no module gets key 0, and the modules then take keys 1 to
            // n.
            if (container.GetByName(jop.Name) == null)
            {
               
                    _hash.Add(count++, jop.Name);
            }


            foreach (var item in container.List)
            {
                _hash.Add(count, item.ModulName);
                count++;
            }

        }

    
    }
}
