/*
 * Builds the main monitor toolbar and places it in row 1, column 0 of its parent Grid. The
 * constructor calls InitToolBar, which names the bar and then calls MoniButton. MoniButton adds
 * three blank spacers, a drop-down button for opening new monitor windows, and six flow-control
 * command buttons grouped in pairs between separators. Each of the six buttons is bound through
 * MainWindowCommandBinding.Common.
 */
using System.Windows;
using System.Windows.Forms;
using WELVEMEX;
using CIRResources;
using Monitor.Control;

namespace Monitor
{
    public class MonitorToolBar1 : CIRMainToolBar
    {
        void MoniButton()
        {
            AddBlank(3);

            MenuButton button = CreateNewMoni();
            AddChild(button);
            AddChild(new UserControlSeparator());

            this.AddCMDButton(Commands.CMDFlowStart, ECommonICON.BMFlowStart, "启动", MainWindowCommandBinding.Common);
            this.AddCMDButton(Commands.CMDFlowStop, ECommonICON.BMFlowStop, "停止", MainWindowCommandBinding.Common);
            AddChild(new UserControlSeparator());
            this.AddCMDButton(Commands.CMDFlowPause, ECommonICON.BMFlowPause, "暂停", MainWindowCommandBinding.Common);
            this.AddCMDButton(Commands.CMDFlowUnPause, ECommonICON.BMFlowUnPause, "暂停取消", MainWindowCommandBinding.Common);
            AddChild(new UserControlSeparator());
            this.AddCMDButton(Commands.CMDFlowReload, ECommonICON.BMFlowReload, "重载", MainWindowCommandBinding.Common);
            this.AddCMDButton(Commands.CMDFlowReset, ECommonICON.BMFlowReset, "重置", MainWindowCommandBinding.Common);
        }

        /// <summary>
        /// The button itself runs CMDNewMoniFromTree with the Ctrl+N binding. Its drop-down lists
        /// six monitor types in three groups split by CIRMenuSplider, and each type has its own
        /// command and Ctrl key binding.
        /// </summary>
        MenuButton CreateNewMoni()
        {
            CIRContextMenu menu = new CIRContextMenu();
            menu.Items.Add(new CIRMenuItem("工程监控", Commands.CMDNewAppMoni, ECommonICON.BMAppMonitor, MainWindowCommandBinding.CTRL_P));
            menu.Items.Add(new CIRMenuItem("流程监控", Commands.CMDNewFlowMoni, ECommonICON.NULLICON, MainWindowCommandBinding.CTRL_L));
            menu.Items.Add(new CIRMenuSplider());
            menu.Items.Add(new CIRMenuItem("模块监控", Commands.CMDNewModulMoni, ECommonICON.NULLICON, MainWindowCommandBinding.CTRL_M));
            menu.Items.Add(new CIRMenuItem("标签监控", Commands.CMDNewMoniTitleMoni, ECommonICON.BMMoniTitleMonitor, MainWindowCommandBinding.CTRL_T));
            menu.Items.Add(new CIRMenuItem("图形监控", Commands.CMDNewGraphMoni, ECommonICON.BMRelationMonitor, MainWindowCommandBinding.CTRL_G));
            menu.Items.Add(new CIRMenuSplider());
            menu.Items.Add(new CIRMenuItem("任务监控", Commands.CMDNewJobMoni, ECommonICON.NULLICON, MainWindowCommandBinding.CTRL_J));

            MenuButton button = new MenuButton("新建监控", Commands.CMDNewMoniFromTree, ECommonICON.BMNewMoniWin, MainWindowCommandBinding.CTRL_N)
            {
                Menu = menu
            };
            return button;
        }

        void InitToolBar()
        {
            this.Name = "MonitorToolBar1";
            // These Grid attached properties only affect layout when the toolbar's parent is a
            // Grid.
            this.SetValue(System.Windows.Controls.Grid.RowProperty, 1);
            this.SetValue(System.Windows.Controls.Grid.ColumnProperty, 0);

            MoniButton();
        }

        public MonitorToolBar1()
        {
            InitToolBar();
        }
    }
}
