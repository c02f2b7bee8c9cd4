/*
 * Builds the context menu for a flow monitoring page. It has five splitter-separated groups: graph
 * monitoring; module, tag and job monitoring; start and stop; pause and cancel pause; reload and
 * reset; and then dispatching log, flow variables and flow attributes. Each item only ties a
 * label, a Commands entry and an icon together, and any action is left to that command. The menu
 * itself attaches no Opened handler and sets no IsEnabled.
 */
using System.Windows.Controls;
using CIRData;
using WELVEMEX;
using CIRResources;

namespace Monitor.UI
{
    internal class CIRContextMenuFlowMoniPage : CIRContextMenu
    {
        public CIRContextMenuFlowMoniPage()
        {
            CIRMenuItem itemNewModulMoniFromItem = null;
            // Graph monitoring stands alone in the first group, ahead of the page-opening items.
            itemNewModulMoniFromItem = new CIRMenuItem("图形监控", Commands.CMDNewPageGraphMoni, ECommonICON.BMRelationMonitor);
            Items.Add(itemNewModulMoniFromItem);

            //分割线
            Items.Add(new CIRMenuSplider());

            CIRMenuItem itemModulMoni = null;
            // Module, tag and job monitoring each open another monitoring view. Job monitoring
            // uses the command bound to the current item.
            itemModulMoni = new CIRMenuItem("模块监控", Commands.CMDNewPageModulMoni, ECommonICON.BMModuleMonitor);
            Items.Add(itemModulMoni);

            CIRMenuItem itemMoniTitleMoni = null;
            itemMoniTitleMoni = new CIRMenuItem("标签监控", Commands.CMDNewPageMoniTitleMoni, ECommonICON.BMMoniTitleMonitor);
            Items.Add(itemMoniTitleMoni);

            CIRMenuItem itemNewJobMoniFromItem = null;
            itemNewJobMoniFromItem = new CIRMenuItem("任务监控", Commands.CMDNewPageJobMoniFromCurrentItem, ECommonICON.BMJobMonitor);
            Items.Add(itemNewJobMoniFromItem);

            //分割线
            Items.Add(new CIRMenuSplider());

            CIRMenuItem itemFlowStart = null;
            // The flow control items come in pairs with a splitter between each pair: start and
            // stop, pause and cancel pause, reload and reset.
            itemFlowStart = new CIRMenuItem("启动流程", Commands.CMDFlowStart, ECommonICON.BMFlowStart);
            Items.Add(itemFlowStart);

            CIRMenuItem itemFlowStop = null;
            itemFlowStop = new CIRMenuItem("停止流程", Commands.CMDFlowStop, ECommonICON.BMFlowStop);
            Items.Add(itemFlowStop);

            //分割线
            Items.Add(new CIRMenuSplider());

            CIRMenuItem itemFlowPause = null;
            itemFlowPause = new CIRMenuItem("暂停流程", Commands.CMDFlowPause, ECommonICON.BMFlowPause);
            Items.Add(itemFlowPause);

            CIRMenuItem itemFlowUnPause = null;
            itemFlowUnPause = new CIRMenuItem("暂停取消", Commands.CMDFlowUnPause, ECommonICON.BMFlowUnPause);
            Items.Add(itemFlowUnPause);

            //分割线
            Items.Add(new CIRMenuSplider());

            CIRMenuItem itemFlowReload = null;
            itemFlowReload = new CIRMenuItem("重载流程", Commands.CMDFlowReload, ECommonICON.BMFlowReload);
            Items.Add(itemFlowReload);

            CIRMenuItem itemFlowReset = null;
            itemFlowReset = new CIRMenuItem("重置流程", Commands.CMDFlowReset, ECommonICON.BMFlowReset);
            Items.Add(itemFlowReset);

            //分割线
            Items.Add(new CIRMenuSplider());

            CIRMenuItem itemShowDispatchingLog = null;
            // The last group opens information windows for the flow: its dispatching log, its
            // variables and its attributes. Both the variables and the attributes use the commands
            // meant for the monitoring page.
            itemShowDispatchingLog = new CIRMenuItem("调度日志", Commands.CMDShowDispatchingLog, ECommonICON.BMDispatchingLog);
            Items.Add(itemShowDispatchingLog);

            CIRMenuItem itemFlowVariable = null;
            itemFlowVariable = new CIRMenuItem("流程变量", Commands.CMDShowFlowVariableFromMoniPage, ECommonICON.BMFlowVariable);
            Items.Add(itemFlowVariable);

            CIRMenuItem itemFlowAttribute = null;
            itemFlowAttribute = new CIRMenuItem("流程属性", Commands.CMDShowFlowAttributeFromMoniPage, ECommonICON.BMFlowAttribute);
            Items.Add(itemFlowAttribute);
        }
    }
}
