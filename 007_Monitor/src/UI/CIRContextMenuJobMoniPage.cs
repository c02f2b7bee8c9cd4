using CIRPub;
using WELVEMEX;
using CIRResources;

namespace Monitor.UI
{
    /// <summary>
    /// Fixed job context menu built once in the constructor. Its order of lock, enable, date check,
    /// skip/rerun/break, analyse and log matches the job section that ContextMenuGraphJob rebuilds
    /// on each open. Keep both in step when adding or moving a command.
    /// </summary>
    class CIRContextMenuJobMoniPage:CIRContextMenu
    {
        public CIRContextMenuJobMoniPage():base()
        {
            CIRMenuItem item;

            item = new CIRMenuItem("任务锁定", Monitor.Control.Commands.CMDJobLock, ECommonICON.ICON_JOBLOCK);
            this.Items.Add(item);
            item = new CIRMenuItem("锁定取消", Monitor.Control.Commands.CMDJobLockCancel, ECommonICON.ICON_JOBUNLOCK);
            this.Items.Add(item);
            // Separators split the items into groups; they carry no command.
            this.Items.Add(new CIRMenuSplider());
            item = new CIRMenuItem("启用任务", Monitor.Control.Commands.CMDJobEnable, ECommonICON.ICON_SUCCESS);
            this.Items.Add(item);
            item = new CIRMenuItem("禁用任务", Monitor.Control.Commands.CMDJobDisable, ECommonICON.ICON_SUCCESS);
            this.Items.Add(item);
            this.Items.Add(new CIRMenuSplider());
            item = new CIRMenuItem("启用日期判断", Monitor.Control.Commands.CMDJobPeriodEnable, ECommonICON.ICON_SUCCESS);
            this.Items.Add(item);
            item = new CIRMenuItem("禁用日期判断", Monitor.Control.Commands.CMDJobPeriodDisable, ECommonICON.ICON_SUCCESS);
            this.Items.Add(item);
            this.Items.Add(new CIRMenuSplider());
            item = new CIRMenuItem("强制通过", Monitor.Control.Commands.CMDJobSkip, ECommonICON.ICON_JOBSUCCESS);
            this.Items.Add(item);
            // Here rerun is a single command between skip and break. ContextMenuGraphJob puts a
            // two-entry rerun submenu in the same position.
            item = new CIRMenuItem("任务重跑", Monitor.Control.Commands.CMDJobReRun, ECommonICON.ICON_SUCCESS);
            this.Items.Add(item);
            item = new CIRMenuItem("任务中断", Monitor.Control.Commands.CMDJobBreak, ECommonICON.ICON_JOBSTOP);
            this.Items.Add(item);
            this.Items.Add(new CIRMenuSplider());
            item = new CIRMenuItem("条件分析", Monitor.Control.Commands.CMDJobAnalyse, ECommonICON.ICON_SUCCESS);
            this.Items.Add(item);
            item = new CIRMenuItem("任务日志", Monitor.Control.Commands.CMDShowJobLog, ECommonICON.ICON_SUCCESS);
            this.Items.Add(item);
            this.Items.Add(new CIRMenuSplider());
            // Properties is kept last, after its own separator.
            item = new CIRMenuItem("任务属性", Monitor.Control.Commands.CMDShowJobAttribute, ECommonICON.ICON_BUILDPROPERTY);
            this.Items.Add(item);
        }
    }

}
