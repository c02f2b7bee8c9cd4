using Monitor.UI;
using WPF.MDI;

namespace Monitor
{
    /// <summary>
    /// 新建模块监控窗口: from the resource tree selection (the root, a project or a flow), as
    /// NewMoniTitleMoniCommand does for the label page.
    /// </summary>
    public class NewModulMoniCommand : NewMoniTitleMoniCommand
    {
        protected override MoniWindowBase NewPage()
        {
            return new UserControlModulMoni();
        }
    }
}
