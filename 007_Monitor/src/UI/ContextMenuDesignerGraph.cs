using CIRData;
using WELVEMEX;
using CIRResources;
using WPF.MDI;
using Monitor.UI;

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
        private CIRMenuItem item;

        /// <summary>
        /// Read fresh each time; null unless the topmost MDI child shows a module graph page.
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
            item = new CIRMenuItem("全屏", Commands.CMDSystemFullscreen, ECommonICON.vector, MainWindowCommandBinding.CTRL_ALT_ENTER);
            this.Items.Add(item);
            item = new CIRMenuItem("退出全屏", Commands.CMDSystemFullscreenExit, ECommonICON.vector, MainWindowCommandBinding.ESC);
            this.Items.Add(item);
            this.Items.Add(new CIRMenuSplider());

            itemMainModul = new CIRMenuItem("主模块", Commands.CMDGraphMoniMainModul, ECommonICON.code);
            this.Items.Add(itemMainModul);
            itemLastModul = new CIRMenuItem("上级模块", Commands.CMDGraphMoniLastModul, ECommonICON.line_graph);
            this.Items.Add(itemLastModul);
            itemNextModul = new CIRMenuItem("子模块", Commands.CMDGraphMoniNextModul, ECommonICON.vector);
            this.Items.Add(itemNextModul);

            this.Items.Add(new CIRMenuSplider());
            item = new CIRMenuItem("自定义流程...", Commands.CMDShowFlowCustom, ECommonICON.vector, MainWindowCommandBinding.Common);
            this.Items.Add(item);

            this.Items.Add(new CIRMenuSplider());
            item = new CIRMenuItem("启动流程", Commands.CMDFlowStart, ECommonICON.play);
            this.Items.Add(item);
            item = new CIRMenuItem("停止流程", Commands.CMDFlowStop, ECommonICON.error);
            this.Items.Add(item);

            this.Items.Add(new CIRMenuSplider());
            item = new CIRMenuItem("暂停流程", Commands.CMDFlowPause, ECommonICON.pause);
            this.Items.Add(item);
            item = new CIRMenuItem("暂停取消", Commands.CMDFlowUnPause, ECommonICON.pause_edit);
            this.Items.Add(item);

            this.Items.Add(new CIRMenuSplider());
            item = new CIRMenuItem("重载流程", Commands.CMDFlowReload, ECommonICON.refresh0);
            this.Items.Add(item);
            item = new CIRMenuItem("重置流程", Commands.CMDFlowReset, ECommonICON.refresh1);
            this.Items.Add(item);

            this.Items.Add(new CIRMenuSplider());
            item = new CIRMenuItem("调度日志", Commands.CMDShowDispatchingLog, ECommonICON.vector);
            this.Items.Add(item);
            item = new CIRMenuItem("查看代码", Commands.CMDShowModulCodeFromMoniPage,
                ECommonICON.vector, MainWindowCommandBinding.F12);
            this.Items.Add(item);

            this.Items.Add(new CIRMenuSplider());
            item = new CIRMenuItem("到当前项", Commands.CMDRelationAndTreeToSelected, ECommonICON.monitor_go);
            this.Items.Add(item);
            item = new CIRMenuItem("到当前活动项", Commands.CMDRelationAndTreeToNextActive, ECommonICON.monitor_error);
            this.Items.Add(item);
            item = new CIRMenuItem("当前节点属性", Commands.CMDShowJobAttribute, ECommonICON.vector);
            this.Items.Add(item);

            this.Opened += new System.Windows.RoutedEventHandler(this.ContextMenuJobRelation_Opened);
        }

        private void ContextMenuJobRelation_Opened(object sender, System.Windows.RoutedEventArgs e)
        {
            // Navigation items start disabled so every return path below leaves them off.
            itemNextModul.IsEnabled = false;
            itemMainModul.IsEnabled = false;
            itemLastModul.IsEnabled = false;

            if (mCurrGraphMoni == null) { return; }
            if (mCurrGraphMoni.MModul == null) { return; }

            CData_Job job = mCurrGraphMoni.MModul.DataContainer_Job.SelectedJob;
            if (job != null)
            {
                // Child navigation needs a normal node of type "include".
                itemNextModul.IsEnabled = (job.NodeAttr == CIRData.EJobNodeAttr.Normal && job.TypeName =="include");
            }
            // Main and parent navigation are off at the flow's start module; MModul.Parent.Parent
            // must be set.
            itemMainModul.IsEnabled = !(mCurrGraphMoni.MModul == mCurrGraphMoni.MModul.Parent.Parent.StartModul);
            itemLastModul.IsEnabled = !(mCurrGraphMoni.MModul == mCurrGraphMoni.MModul.Parent.Parent.StartModul);
        }
    }
}
