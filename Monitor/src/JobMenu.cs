/*
 * Builds the job management menu. It has lock and unlock items, enable and disable items, two
 * items that switch date checking on and off, force pass, a rerun submenu and break, and after a
 * separator the condition analysis item. Items that take MainWindowCommandBinding.Common are built
 * through that overload of AddCIRMenuItem; lock, rerun, break and the rerun sub-items are built
 * without it.
 */
using CIRResources;
using WELVEMEX;
using System.Windows.Controls;

namespace Monitor
{
    public class JobMenu : CIRMenuItem
    {
        public JobMenu()
            : base("任务管理(J)")
        {
            this.InitMenu();
        }

        CIRMenuItem mJobLockMenuItem;
        CIRMenuItem mJobCancelMenuItem;
        CIRMenuItem mJobEnableMenuItem;
        CIRMenuItem mJobDisableMenuItem;
        CIRMenuItem mJobBreakPointAddMenuItem;
        CIRMenuItem mJobBreakPointRemoveMenuItem;
        CIRMenuItem mJobSkipMenuItem;
        CIRMenuItem mJobReRunMenuItem;
        CIRMenuItem mJobBreakMenuItem;
        CIRMenuItem mJobAnalyseMenuItem;

        /// <summary>
        /// Items and separators appear in the order they are added here, so moving a call moves the
        /// item in the menu.
        /// </summary>
        private void InitMenu()
        {
            this.mJobLockMenuItem = base.AddCIRMenuItem("任务锁定", Commands.CMDJobLock, ECommonICON.BMJobLock);
            this.mJobCancelMenuItem = base.AddCIRMenuItem("锁定取消", Commands.CMDJobLockCancel, ECommonICON.BMJobLockCancel, Control.MainWindowCommandBinding.Common);
            base.AddSeparator();

            this.mJobEnableMenuItem = base.AddCIRMenuItem("启用任务", Commands.CMDJobEnable, ECommonICON.BMJobEnable, Control.MainWindowCommandBinding.Common);
            this.mJobDisableMenuItem = base.AddCIRMenuItem("禁用任务", Commands.CMDJobDisable, ECommonICON.BMJobDisable, Control.MainWindowCommandBinding.Common);
            base.AddSeparator();

            base.AddCIRMenuItem("启用日期判断", Commands.CMDJobPeriodEnable, ECommonICON.BMJobPeriodEnable, Control.MainWindowCommandBinding.Common);
            base.AddCIRMenuItem("禁用日期判断", Commands.CMDJobPeriodDisable, ECommonICON.BMJobPeriodDisable, Control.MainWindowCommandBinding.Common);

            base.AddSeparator();

            this.mJobSkipMenuItem = base.AddCIRMenuItem("强制通过", Commands.CMDJobSkip, ECommonICON.BMJobSkip, Control.MainWindowCommandBinding.Common);

            // The rerun item has a null command and serves only as a parent. Its two children
            // rerun the current job or all jobs that depend on it.
            this.mJobReRunMenuItem = base.AddCIRMenuItem("任务重跑", null, ECommonICON.BMJobReRun);

            // The sub-items are built directly and added to the parent's Items, not through
            // AddCIRMenuItem, so they go under the rerun item rather than at the top level.
            CIRMenuItem mi = new CIRMenuItem("当前任务重跑", Commands.CMDJobReRun, ECommonICON.BMJobReRun);
            this.mJobReRunMenuItem.Items.Add(mi);
            mi = new CIRMenuItem("所有被依赖任务重跑", Commands.CMDJobReRunForLean, ECommonICON.BMJobReRun);
            this.mJobReRunMenuItem.Items.Add(mi);

            this.mJobBreakMenuItem = base.AddCIRMenuItem("任务中断", Commands.CMDJobBreak, ECommonICON.BMJobBreak);

            base.AddSeparator();

            this.mJobAnalyseMenuItem = base.AddCIRMenuItem("条件分析", Commands.CMDJobAnalyse, ECommonICON.BMJobAnalyse, Control.MainWindowCommandBinding.Common);
        }
    }
}
