/*
 * A fixed context menu for job monitoring, filled once in the constructor and never changed
 * afterwards. The Add calls run in display order, and separators split the items into six groups:
 * lock, enable, date check, run control (skip, rerun, break), analysis and log, and attributes.
 * Each item pairs a label with a command from Commands and an icon, so choosing an item runs that
 * command.
 */
using CIRPub;
using WELVEMEX;
using CIRResources;

namespace Monitor.UI
{
    class CIRContextMenuJobMoniPage:CIRContextMenu
    {
        public CIRContextMenuJobMoniPage():base()
        {
            // A single variable is reused for every item, because each item is added to Items
            // right after it is created.
            CIRMenuItem item;

            item = new CIRMenuItem("任务锁定", Commands.CMDJobLock, ECommonICON.BMJobLock);
            this.Items.Add(item);
            item = new CIRMenuItem("锁定取消", Commands.CMDJobLockCancel, ECommonICON.BMJobLockCancel);
            this.Items.Add(item);
            // Separators are added inline so that the menu's grouping follows the order of the Add
            // calls.
            this.Items.Add(new CIRMenuSplider());
            item = new CIRMenuItem("启用任务", Commands.CMDJobEnable, ECommonICON.BMJobEnable);
            this.Items.Add(item);
            item = new CIRMenuItem("禁用任务", Commands.CMDJobDisable, ECommonICON.BMJobDisable);
            this.Items.Add(item);
            this.Items.Add(new CIRMenuSplider());
            item = new CIRMenuItem("启用日期判断", Commands.CMDJobPeriodEnable, ECommonICON.BMJobPeriodEnable);
            this.Items.Add(item);
            item = new CIRMenuItem("禁用日期判断", Commands.CMDJobPeriodDisable, ECommonICON.BMJobPeriodDisable);
            this.Items.Add(item);
            this.Items.Add(new CIRMenuSplider());
            item = new CIRMenuItem("强制通过", Commands.CMDJobSkip, ECommonICON.BMJobSkip);
            this.Items.Add(item);
            item = new CIRMenuItem("任务重跑", Commands.CMDJobReRun, ECommonICON.BMJobReRun);
            this.Items.Add(item);
            item = new CIRMenuItem("任务中断", Commands.CMDJobBreak, ECommonICON.BMJobBreak);
            this.Items.Add(item);
            this.Items.Add(new CIRMenuSplider());
            item = new CIRMenuItem("条件分析", Commands.CMDJobAnalyse, ECommonICON.BMJobAnalyse);
            this.Items.Add(item);
            item = new CIRMenuItem("任务日志", Commands.CMDShowJobLog, ECommonICON.BMJobLog);
            this.Items.Add(item);
            this.Items.Add(new CIRMenuSplider());
            // The attributes item is the last entry and has no separator after it.
            item = new CIRMenuItem("任务属性", Commands.CMDShowJobAttribute, ECommonICON.BMJobAttribute);
            this.Items.Add(item);
        }
    }

}
