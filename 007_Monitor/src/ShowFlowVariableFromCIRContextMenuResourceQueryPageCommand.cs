using CIRData;
using Monitor.UI;

namespace Monitor
{
    /// <summary>
    /// 资源查询页右键菜单: shows the variables of the selected flow row.
    /// </summary>
    public class ShowFlowVariableFromCIRContextMenuResourceQueryPageCommand : MonitorCommand
    {
        public override void Run()
        {
            WPF.MDI.MdiChild child = Global.MainForm.MMdiManager.CurrMidChild;
            if (child == null || child.Content == null) return;
            UserControlResourceQuery resourceQuery = child.Content as UserControlResourceQuery;
            if (resourceQuery == null || resourceQuery.SelectItem == null) return;
            CData_Flow flow = resourceQuery.SelectItem.Tag as CData_Flow;
            if (flow == null) return;
            new FlowVariableDialogWindow(flow).ShowDialog();
        }
    }
}
