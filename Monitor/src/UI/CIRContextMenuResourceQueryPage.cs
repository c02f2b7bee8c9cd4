/*
 * Builds the right-click menu for an object in the resource query page, choosing its entries by
 * the kind of object. Each entry pairs a label with a command from Commands and an icon, so
 * choosing an entry hands the work to that command. Separators split the entries into groups, and
 * an object kind with no case gets an empty menu.
 */
using System.Windows.Controls;
using Monitor.Model;
using CIRResources;
using WELVEMEX;
using CIRPub;

namespace Monitor.UI
{
    class CIRContextMenuResourceQueryPage : CIRContextMenu
    {
        public CIRContextMenuResourceQueryPage( MoniObjectType objectType )
        {
            // The variable is reassigned before every Add, so each entry built through it is a
            // distinct item.
            CIRMenuItem tmenuitem = null;

            // The five monitoring entries are built for every menu but added only by the cases
            // that use them, each at most once per menu.
            CIRMenuItem tmenuitem_flowmoni = new CIRMenuItem("流程监控", Commands.CMDNewFlowMoniFromCIRContextMenuResourceQueryPage, ECommonICON.BMFlowMonitor);
            CIRMenuItem tmenuitem_modulmoni = new CIRMenuItem("模块监控", Commands.CMDNewModulMoniFromCIRContextMenuResourceQueryPage, ECommonICON.BMModuleMonitor);
            CIRMenuItem tmenuitem_moniTitlemoni = new CIRMenuItem("标签监控", Commands.CMDNewMoniTitleMoniFromCIRContextMenuResourceQueryPage, ECommonICON.BMMoniTitleMonitor);
            CIRMenuItem tmenuitem_jobmoni = new CIRMenuItem("任务监控", Commands.CMDNewJobMoniFromCIRContextMenuResourceQueryPage, ECommonICON.BMJobMonitor);
            CIRMenuItem tmenuitem_graphmoni = new CIRMenuItem("图形监控", Commands.CMDNewGraphMoniFromCIRContextMenuResourceQueryPage, ECommonICON.BMRelationMonitor);

            // Within a case, entries appear in the order they are added.
            switch (objectType)
            {
                // An app offers flow, module, tag and job monitoring, then its attributes.
                case MoniObjectType.App:
                    this.Items.Add( tmenuitem_flowmoni);
                    this.Items.Add(  tmenuitem_modulmoni );
                    this.Items.Add(  tmenuitem_moniTitlemoni);
                    this.Items.Add(  tmenuitem_jobmoni );
                    this.Items.Add( new CIRMenuSplider() );

                    // This entry uses the Mdi variant of the attribute command, unlike the flow,
                    // module and job attribute entries below.
                    CIRMenuItem apitem_attr = new CIRMenuItem("工程属性", Commands.CMDShowAppAttributeFromMdi, ECommonICON.BMAppAttribute);
                    this.Items.Add(apitem_attr);
                    break;
                // A flow leads with graph monitoring, then module, tag and job monitoring, then
                // its control actions.
                case MoniObjectType.Flow:
                    this.Items.Add(  tmenuitem_graphmoni );
                    this.Items.Add(new CIRMenuSplider());

                    this.Items.Add(  tmenuitem_modulmoni );
                    this.Items.Add(  tmenuitem_moniTitlemoni);
                    this.Items.Add(  tmenuitem_jobmoni);
                    this.Items.Add(new CIRMenuSplider());

                    // Start and stop form one group, pause and resume the next, and reset stands
                    // alone.
                    tmenuitem = new CIRMenuItem("启动流程", Commands.CMDFlowStart, ECommonICON.BMFlowStart);
                    this.Items.Add( tmenuitem);
                    tmenuitem = new CIRMenuItem("停止流程", Commands.CMDFlowStop, ECommonICON.BMFlowStop);
                    this.Items.Add( tmenuitem);
                    this.Items.Add(new CIRMenuSplider());

                    tmenuitem = new CIRMenuItem("暂停流程", Commands.CMDFlowPause, ECommonICON.BMFlowPause);
                    this.Items.Add( tmenuitem);
                    tmenuitem = new CIRMenuItem("暂停取消", Commands.CMDFlowUnPause, ECommonICON.BMFlowUnPause);
                    this.Items.Add( tmenuitem);
                    this.Items.Add(new CIRMenuSplider());

                    tmenuitem = new CIRMenuItem("重置流程", Commands.CMDFlowReset, ECommonICON.BMFlowReset);
                    this.Items.Add( tmenuitem);
                    this.Items.Add(new CIRMenuSplider());

                    // Dispatching log, flow variables and flow attributes close the menu with no
                    // separators between them.
                    tmenuitem = new CIRMenuItem("调度日志", Commands.CMDShowDispatchingLog, ECommonICON.BMDispatchingLog);
                    this.Items.Add( tmenuitem);

                    CIRMenuItem itemflowvar = new CIRMenuItem("流程变量", Commands.CMDShowFlowVariableFromCIRContextMenuResourceQueryPage, ECommonICON.BMFlowVariable);
                    this.Items.Add( itemflowvar);
                    CIRMenuItem itemflow = new CIRMenuItem("流程属性", Commands.CMDShowFlowAttributeFromCIRContextMenuResourceQueryPage, ECommonICON.BMFlowAttribute);
                    this.Items.Add(itemflow);

                    break;
                // A module offers graph and job monitoring, then its code and attributes.
                case MoniObjectType.Modul:
                    this.Items.Add( tmenuitem_graphmoni );
                    this.Items.Add(new CIRMenuSplider());

                    this.Items.Add(  tmenuitem_jobmoni );
                    this.Items.Add( new CIRMenuSplider() );

                    CIRMenuItem tmenuitem_showmodulcode = new CIRMenuItem("模块代码", Commands.CMDShowModulCodeFromCIRContextMenuResourceQueryPage, ECommonICON.BMModulCode);
                    this.Items.Add( tmenuitem_showmodulcode);

                    CIRMenuItem tmenuitem_modulAttr = new CIRMenuItem("模块属性", Commands.CMDShowModulAttributeFromCIRContextMenuResourceQueryPage, ECommonICON.BMModulAttribute);
                    this.Items.Add( tmenuitem_modulAttr);

                    break;
                // A job gets only actions on itself and no monitoring entries.
                case MoniObjectType.Job:
                    // Lock and unlock, enable and disable, and the date check on and off each come
                    // as a pair followed by a separator.
                    tmenuitem = new CIRMenuItem("任务锁定", Commands.CMDJobLock, ECommonICON.BMJobLock);
                    this.Items.Add( tmenuitem);

                    tmenuitem = new CIRMenuItem("锁定取消", Commands.CMDJobLockCancel, ECommonICON.BMJobLockCancel);
                    this.Items.Add( tmenuitem);
                    this.Items.Add(new CIRMenuSplider());

                    tmenuitem = new CIRMenuItem("启用任务", Commands.CMDJobEnable, ECommonICON.BMJobEnable);
                    this.Items.Add( tmenuitem);

                    tmenuitem = new CIRMenuItem("禁用任务", Commands.CMDJobDisable, ECommonICON.BMJobDisable);
                    this.Items.Add( tmenuitem);
                    this.Items.Add(new CIRMenuSplider());

                    tmenuitem = new CIRMenuItem("启用日期判断", Commands.CMDJobPeriodEnable, ECommonICON.BMJobPeriodEnable);
                    this.Items.Add(tmenuitem);

                    tmenuitem = new CIRMenuItem("禁用日期判断", Commands.CMDJobPeriodDisable, ECommonICON.BMJobPeriodDisable);
                    this.Items.Add(tmenuitem);
                    this.Items.Add(new CIRMenuSplider());

                    // Force pass, re-run and break form one group.
                    tmenuitem = new CIRMenuItem("强制通过", Commands.CMDJobSkip, ECommonICON.BMJobSkip);
                    this.Items.Add(tmenuitem);

                    tmenuitem = new CIRMenuItem("任务重跑", Commands.CMDJobReRun, ECommonICON.BMJobReRun);
                    this.Items.Add(tmenuitem);

                    tmenuitem = new CIRMenuItem("任务中断", Commands.CMDJobBreak, ECommonICON.BMJobBreak);
                    this.Items.Add(tmenuitem);
                    this.Items.Add(new CIRMenuSplider());

                    // Condition analysis, job log and job attributes end the menu.
                    tmenuitem = new CIRMenuItem("条件分析", Commands.CMDJobAnalyse, ECommonICON.BMJobAnalyse);
                    this.Items.Add(tmenuitem);

                    tmenuitem = new CIRMenuItem("任务日志", Commands.CMDShowJobLog, ECommonICON.BMJobLog);
                    this.Items.Add(tmenuitem);


                    CIRMenuItem tmenuitem_jobAttr = new CIRMenuItem("任务属性", Commands.CMDShowJobAttributeFromCIRContextMenuResourceQueryPage, ECommonICON.BMJobAttribute);
                    this.Items.Add(tmenuitem_jobAttr);

                    break;
                default:
                    break;
            }
        }
    }
}
