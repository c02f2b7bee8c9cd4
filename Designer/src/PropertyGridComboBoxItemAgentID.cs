/*
 * Maps each control node name to a combo key that starts at zero, skipping list entry 0. Three
 * nodes give keys 0 and 1, holding nodes 1 and 2.
 */
using System.Collections.Generic;
using CIRData;

namespace Designer
{
    public class PropertyGridComboBoxItemAgentID : ComboBoxItemTypeConvert
    {
        public override void GetConvertHash()
        {
            CDataContainer_CtlNode list = Global.CIRData.DataContainer_CtlNode;

            List<CData_CtlNode> listNode = list.List;

            for (int i = 1; i < listNode.Count; i++)
            {
                _hash.Add(i - 1, listNode[i].Name);
            }
        }
    }
}
