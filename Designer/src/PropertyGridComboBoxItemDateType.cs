using CIRData;

namespace Designer
{
    /// <summary>
    /// Property-grid drop-down of the selected flow's date parameters, keyed by their position in
    /// DateParaList (the value CData_Flow.DateType takes).
    /// </summary>
    public class PropertyGridComboBoxItemDateType : ComboBoxItemTypeConvert
    {
        public override void GetConvertHash()
        {
            CData_Flow dataFlow = Global.MainForm.MAvalonDockCtl.MDockableContentProperty.SelectedObject as CData_Flow;
            if (dataFlow == null)
            {
                return;
            }

            for (int i = 0; i < dataFlow.DateParaList.Count; i++)
            {
                _hash.Add(i, dataFlow.DateParaList[i]);
            }
        }
    }
}
