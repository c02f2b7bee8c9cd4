using Monitor.UI;
using WPF.MDI;

namespace Monitor
{
    /// <summary>
    /// 资源查询页右键菜单: opens a 模块监控 window for the selected project or flow row, as
    /// NewJobMoniFromCIRContextMenuResourceQueryPageCommand does for the job page.
    /// </summary>
    public class NewModulMoniFromCIRContextMenuResourceQueryPageCommand : NewJobMoniFromCIRContextMenuResourceQueryPageCommand
    {
        protected override MoniWindowBase NewPage()
        {
            return new UserControlModulMoni();
        }
    }
}
