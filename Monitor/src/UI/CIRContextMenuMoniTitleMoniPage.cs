using WELVEMEX;
using CIRResources;

namespace Monitor.UI
{
    /// <summary>
    /// Context menu for a label monitoring page: module and job pages for the selected label row.
    /// </summary>
    internal class CIRContextMenuMoniTitleMoniPage : CIRContextMenu
    {
        public CIRContextMenuMoniTitleMoniPage()
        {
            Items.Add(new CIRMenuItem("模块监控", Commands.CMDNewPageModulMoni, ECommonICON.BMModuleMonitor));
            Items.Add(new CIRMenuItem("任务监控", Commands.CMDNewPageJobMoniFromCurrentItem, ECommonICON.BMJobMonitor));
        }
    }
}
