/*
 * Builds the second main toolbar, which holds the job control buttons. The constructor names the
 * toolbar, places it at row 1, column 0 of its parent Grid, then adds the buttons. Each button and
 * menu item is bound through MainWindowCommandBinding.Common, whose getter registers a new binding
 * on the main window on every read, so each gets its own binding. Separators split the buttons
 * into groups: lock and unlock, enable and disable, date check on and off, then skip, rerun and
 * break.
 */
using System.Windows;  
using System.Windows.Controls;
using Monitor.Control;

using WELVEMEX;
using CIRResources;

namespace Monitor
{
    public class MonitorToolBar2 : CIRMainToolBar
    {
        /// <summary>
        /// 加入控制按钮
        /// </summary>
        private void MoniButton()
        {
            this.AddBlank(3);

            this.AddCMDButton(Commands.CMDJobLock, ECommonICON.BMJobLock, 
                "任务锁定", Control.MainWindowCommandBinding.Common);

            this.AddCMDButton(Commands.CMDJobLockCancel, ECommonICON.BMJobLockCancel,
                "锁定取消", Control.MainWindowCommandBinding.Common);

            this.AddChild(new UserControlSeparator());

            this.AddCMDButton(Commands.CMDJobEnable, ECommonICON.BMJobEnable,
                "启用任务", Control.MainWindowCommandBinding.Common);

            this.AddCMDButton(Commands.CMDJobDisable, ECommonICON.BMJobDisable,
                "禁用任务", Control.MainWindowCommandBinding.Common);

            this.AddChild(new UserControlSeparator());

            this.AddCMDButton(Commands.CMDJobPeriodEnable, ECommonICON.BMJobPeriodEnable,
                "启用日期判断", Control.MainWindowCommandBinding.Common);

            this.AddCMDButton(Commands.CMDJobPeriodDisable, ECommonICON.BMJobPeriodDisable,
               "禁用日期判断", Control.MainWindowCommandBinding.Common);

            this.AddChild(new UserControlSeparator());

            this.AddCMDButton(Commands.CMDJobSkip, ECommonICON.BMJobSkip, "强制通过",
                Control.MainWindowCommandBinding.Common);

            // The rerun button carries CMDJobReRun itself and also opens a menu. That menu offers
            // a rerun of the current job only, or a rerun of all jobs it depends on through
            // CMDJobReRunForLean.
            MenuButton button = new MenuButton("任务重跑", Commands.CMDJobReRun, ECommonICON.BMJobReRun, 
                Control.MainWindowCommandBinding.Common);

            CIRContextMenu menu = new CIRContextMenu();
            menu.Items.Add(new CIRMenuItem("当前任务重跑", Commands.CMDJobReRun, ECommonICON.NULLICON, Control.MainWindowCommandBinding.Common));
            menu.Items.Add(new CIRMenuItem("所有被依赖任务重跑", Commands.CMDJobReRunForLean, ECommonICON.NULLICON, Control.MainWindowCommandBinding.Common));
            // The menu is attached before the button is added, so the button is complete when it
            // enters the toolbar.
            button.Menu = menu;

            this.AddChild(button);  

            this.AddCMDButton(Commands.CMDJobBreak, ECommonICON.BMJobBreak, "任务中断",
                Control.MainWindowCommandBinding.Common);
        }

        /// <summary>
        /// 初始化工具栏
        /// </summary>
        private void InitToolBar()
        {
            this.Name = "MonitorToolBar2";
            // These attached Grid properties take effect only when the toolbar's parent is a Grid.
            // Row 1 places it below whatever occupies row 0.
            SetValue(Grid.RowProperty, 1);
            SetValue(Grid.ColumnProperty, 0);

            // The buttons are added after naming and placement, so MoniButton must run only once
            // per instance, or they would be duplicated.
            MoniButton();
        }
        
        public MonitorToolBar2()
        {
            InitToolBar();
        }
    }
}
