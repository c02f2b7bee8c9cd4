using WELVEMEX;
using CIRResources;

namespace Monitor.UI
{
    /// <summary>
    /// Context menu for a module monitoring page: graph, label and job pages for the selected
    /// module row, then its code and attributes.
    /// </summary>
    internal class CIRContextMenuModulMoniPage : CIRContextMenu
    {
        public CIRContextMenuModulMoniPage()
        {
            Items.Add(new CIRMenuItem("图形监控", Commands.CMDNewPageGraphMoni, ECommonICON.BMRelationMonitor));

            //分割线
            Items.Add(new CIRMenuSplider());

            Items.Add(new CIRMenuItem("标签监控", Commands.CMDNewPageMoniTitleMoni, ECommonICON.BMMoniTitleMonitor));
            Items.Add(new CIRMenuItem("任务监控", Commands.CMDNewPageJobMoniFromCurrentItem, ECommonICON.BMJobMonitor));

            //分割线
            Items.Add(new CIRMenuSplider());

            Items.Add(new CIRMenuItem("模块代码", Commands.CMDShowModulCodeFromMoniPage, ECommonICON.BMModulCode));
            Items.Add(new CIRMenuItem("模块属性", new ShowModulAttributeFromMoniPageCommand(), ECommonICON.BMModulAttribute));
        }
    }
}
