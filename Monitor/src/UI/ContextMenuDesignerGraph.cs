/*
 * Context menu for a graph monitor page. The constructor adds fixed groups of items for full
 * screen, module navigation, custom flow, start and stop, pause, reload and reset, log and code,
 * and relation and tree navigation, and binds each to a shared command. Only the three module
 * navigation items are kept in fields, because the Opened handler switches them on or off on every
 * opening. To do so it finds the graph page on top of the MDI area and examines its module and
 * selected job.
 */
using CIRData;
using WELVEMEX;
using CIRResources;
using WPF.MDI;
using Monitor.UI;
using Monitor.Control;

namespace Monitor.UI
{
    /// <summary>
    /// 节点右键菜单
    /// </summary>
    public class ContextMenuDesignerGraph : CIRContextMenu
    {
        private CIRMenuItem itemMainModul;
        private CIRMenuItem itemLastModul;
        private CIRMenuItem itemNextModul;
        /// <summary>
        /// Scratch reference reused for every item that needs no later access; after the
        /// constructor it points at the last item added.
        /// </summary>
        private CIRMenuItem item;

        /// <summary>
        /// Evaluated on every read: it takes the topmost MDI child's current page and returns it
        /// only when that page is a UserControlGraphMoni, otherwise null.
        /// </summary>
        private UserControlGraphMoni mCurrGraphMoni
        {
            get
            {
                CIRMdiChild currMdiChild = Global.MainForm.MMdiManager.MMdiContainer.GetTopChild() as CIRMdiChild;
                if (currMdiChild == null) { return null; }
                MoniWindowBase currMoniWindowBase = currMdiChild.GetCurrPage();
                if (currMoniWindowBase == null) { return null; }
                return currMoniWindowBase as UserControlGraphMoni;
            }
        }
        public ContextMenuDesignerGraph()
        {
            // Full screen and exit full screen carry the Ctrl+Alt+Enter and Esc bindings.
            item = new CIRMenuItem("全屏", Commands.CMDSystemFullscreen, ECommonICON.BMSysFullscreen, MainWindowCommandBinding.CTRL_ALT_ENTER);
            this.Items.Add(item);
            item = new CIRMenuItem("退出全屏", Commands.CMDSystemFullscreenExit, ECommonICON.BMSysFullscreenExit, MainWindowCommandBinding.ESC);
            this.Items.Add(item);
            this.Items.Add(new CIRMenuSplider());

            itemMainModul = new CIRMenuItem("主模块", Commands.CMDGraphMoniMainModul, ECommonICON.BMMainModule);
            this.Items.Add(itemMainModul);
            itemLastModul = new CIRMenuItem("上级模块", Commands.CMDGraphMoniLastModul, ECommonICON.BMLastModul);
            this.Items.Add(itemLastModul);
            itemNextModul = new CIRMenuItem("子模块", Commands.CMDGraphMoniNextModul, ECommonICON.BMNextModul);
            this.Items.Add(itemNextModul);

            this.Items.Add(new CIRMenuSplider());
            item = new CIRMenuItem("自定义流程...", Commands.CMDShowFlowCustom, ECommonICON.BMFlowCustom, MainWindowCommandBinding.Common);
            this.Items.Add(item);

            this.Items.Add(new CIRMenuSplider());
            item = new CIRMenuItem("启动流程", Commands.CMDFlowStart, ECommonICON.BMFlowStart);
            this.Items.Add(item);
            item = new CIRMenuItem("停止流程", Commands.CMDFlowStop, ECommonICON.BMFlowStop);
            this.Items.Add(item);

            this.Items.Add(new CIRMenuSplider());
            item = new CIRMenuItem("暂停流程", Commands.CMDFlowPause, ECommonICON.BMFlowPause);
            this.Items.Add(item);
            item = new CIRMenuItem("暂停取消", Commands.CMDFlowUnPause, ECommonICON.BMFlowUnPause);
            this.Items.Add(item);

            this.Items.Add(new CIRMenuSplider());
            item = new CIRMenuItem("重载流程", Commands.CMDFlowReload, ECommonICON.BMFlowReload);
            this.Items.Add(item);
            item = new CIRMenuItem("重置流程", Commands.CMDFlowReset, ECommonICON.BMFlowReset);
            this.Items.Add(item);

            this.Items.Add(new CIRMenuSplider());
            item = new CIRMenuItem("调度日志", Commands.CMDShowDispatchingLog, ECommonICON.BMDispatchingLog);
            this.Items.Add(item);
            item = new CIRMenuItem("查看代码", Commands.CMDShowModulCodeFromMoniPage,
                ECommonICON.BMModulCode, MainWindowCommandBinding.F12);
            this.Items.Add(item);

            this.Items.Add(new CIRMenuSplider());
            item = new CIRMenuItem("到当前项", Commands.CMDRelationAndTreeToSelected, ECommonICON.BMRelationCurrItem);
            this.Items.Add(item);
            item = new CIRMenuItem("到当前活动项", Commands.CMDRelationAndTreeToNextActive, ECommonICON.BMRelationNextActive);
            this.Items.Add(item);
            item = new CIRMenuItem("当前节点属性", Commands.CMDShowJobAttribute, ECommonICON.BMJobAttribute);
            this.Items.Add(item);

            // The handler is attached once here, and WPF raises Opened each time the menu is
            // shown, so the enable states match the graph at that moment.
            this.Opened += new System.Windows.RoutedEventHandler(this.ContextMenuJobRelation_Opened);
        }

        private void ContextMenuJobRelation_Opened(object sender, System.Windows.RoutedEventArgs e)
        {
            // All three items start disabled, so they stay off when there is no graph page or no
            // module; when no job is selected, only the child item stays off.
            itemNextModul.IsEnabled = false;
            itemMainModul.IsEnabled = false;
            itemLastModul.IsEnabled = false;

            if (mCurrGraphMoni == null) { return; }
            if (mCurrGraphMoni.MModul == null) { return; }

            CData_Job job = mCurrGraphMoni.MModul.DataContainer_Job.SelectedJob;
            if (job != null)
            {
                // Child navigation needs a job node of type "include".
                itemNextModul.IsEnabled = (job.NodeAttr == CIRData.EJobNodeAttr.jnaJobNode && job.TypeName =="include");
            }
            // The main-module and upper-module items share one rule: both are off when the shown
            // module is the start module of its grandparent. For example, viewing the start module
            // disables both items, while viewing any other module enables both.
            itemMainModul.IsEnabled = !(mCurrGraphMoni.MModul == mCurrGraphMoni.MModul.Parent.Parent.StartModul);
            itemLastModul.IsEnabled = !(mCurrGraphMoni.MModul == mCurrGraphMoni.MModul.Parent.Parent.StartModul);
        }
    }
}
