/*
 * Context menu for an application monitor page. Four items open new flow, module, MoniTitle and
 * job monitor pages, and after a separator a fifth item shows the application attributes. Each
 * item only binds a shared command from Commands and an icon, so enabling and behaviour come from
 * those commands.
 */
using WELVEMEX;
using CIRResources;

namespace Monitor.UI
{
    /// <summary>
    /// 监控工程页面的右键菜单
    /// </summary>
    class CIRContextMenuAppMoniPage : CIRContextMenu
    {
        public CIRContextMenuAppMoniPage()
        {
            CIRMenuItem item1 = new CIRMenuItem("流程监控", Commands.CMDNewPageFlowMoni, ECommonICON.BMFlowMonitor);
            this.Items.Add(item1);
            CIRMenuItem item2 = new CIRMenuItem("模块监控", Commands.CMDNewPageModulMoni, ECommonICON.BMModuleMonitor);
            this.Items.Add(item2);
            CIRMenuItem item3 = new CIRMenuItem("标签监控", Commands.CMDNewPageMoniTitleMoni, ECommonICON.BMMoniTitleMonitor);
            this.Items.Add(item3);
            CIRMenuItem item4 = new CIRMenuItem("任务监控", Commands.CMDNewPageJobMoniFromCurrentItem, ECommonICON.BMJobMonitor);
            this.Items.Add(item4);

            this.Items.Add(new CIRMenuSplider());
            CIRMenuItem item5 = new CIRMenuItem("工程属性", Commands.CMDShowAppAttributeFromMdi, ECommonICON.BMAppAttribute);
            this.Items.Add(item5);

        }
    }
}
