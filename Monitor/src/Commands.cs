/*
 * Creates each Monitor command as a public static field. A menu item, toolbar button or
 * context-menu entry that refers to the same field runs the same object and shares any state that
 * object keeps between calls. All 85 fields are initialised in declaration order the first time
 * Commands is used. A command constructor that read another Commands field declared further down
 * would therefore still find it null. Many actions appear more than once: as a plain command and
 * as variants named for their source (resource tree, query-page context menu, monitor page,
 * current item, total panel), usually each with a class of its own.
 */
using Monitor.Control;

namespace Monitor
{
    /// <summary>
    /// 命令. Each command exists once as a static instance, shared by the menus, toolbars and
    /// context menus that refer to it.
    /// </summary>
    public static class Commands
    {
        /// <summary>
        /// Flow control comes in pairs of separate classes: the plain command and its
        /// FromResourceTree variant. A change to one class's behaviour reaches the other only
        /// through code the two classes share.
        /// </summary>
        public static FlowPauseCommand CMDFlowPause = new FlowPauseCommand();
        public static FlowPauseFromResourceTreeCommand CMDFlowPauseFromResourceTree = new FlowPauseFromResourceTreeCommand();
        public static FlowReloadCommand CMDFlowReload = new FlowReloadCommand();
        public static FlowReloadFromResourceTreeCommand CMDFlowReloadFromResourceTree = new FlowReloadFromResourceTreeCommand();
        public static FlowResetCommand CMDFlowReset = new FlowResetCommand();
        public static FlowResetFromResourceTreeCommand CMDFlowResetFromResourceTree = new FlowResetFromResourceTreeCommand();
        public static FlowStartCommand CMDFlowStart = new FlowStartCommand();
        public static FlowStartFromResourceTreeCommand CMDFlowStartFromResourceTree = new FlowStartFromResourceTreeCommand();
        public static FlowStopCommand CMDFlowStop = new FlowStopCommand();
        public static FlowStopFromResourceTreeCommand CMDFlowStopFromResourceTree = new FlowStopFromResourceTreeCommand();
        public static FlowUnPauseCommand CMDFlowUnPause = new FlowUnPauseCommand();
        public static FlowUnPauseFromResourceTreeCommand CMDFlowUnPauseFromResourceTree = new FlowUnPauseFromResourceTreeCommand();
        public static GraphMoniLastModulCommand CMDGraphMoniLastModul = new GraphMoniLastModulCommand();
        public static GraphMoniMainModulCommand CMDGraphMoniMainModul = new GraphMoniMainModulCommand();
        public static GraphMoniNextModulCommand CMDGraphMoniNextModul = new GraphMoniNextModulCommand();
        /// <summary>
        /// Each job command is a single instance used by every place that invokes it. Any value
        /// such a command keeps between runs is therefore seen by all of those callers.
        /// </summary>
        public static JobAnalyseCommand CMDJobAnalyse = new JobAnalyseCommand();
        public static JobBreakCommand CMDJobBreak = new JobBreakCommand();
        public static JobDisableCommand CMDJobDisable = new JobDisableCommand();
        public static JobEnableCommand CMDJobEnable = new JobEnableCommand();
        public static JobLockCommand CMDJobLock = new JobLockCommand();
        public static JobLockCancelCommand CMDJobLockCancel = new JobLockCancelCommand();
        public static JobPeriodDisableCommand CMDJobPeriodDisable = new JobPeriodDisableCommand();
        public static JobPeriodEnableCommand CMDJobPeriodEnable = new JobPeriodEnableCommand();
        /// <summary>
        /// JobReRun and JobReRunForLean are distinct classes, so choosing the field decides which
        /// rerun code runs.
        /// </summary>
        public static JobReRunCommand CMDJobReRun = new JobReRunCommand();
        public static JobReRunForLeanCommand CMDJobReRunForLean = new JobReRunForLeanCommand();
        public static JobSkipCommand CMDJobSkip = new JobSkipCommand();
        /// <summary>
        /// The fields are not readonly. Assigning a new instance changes what later lookups through
        /// Commands return, while a menu or toolbar that already copied the reference keeps the old
        /// object.
        /// </summary>
        public static MdiCascadeCommand CMDMdiCascade = new MdiCascadeCommand();
        public static MdiCloseAllCommand CMDMdiCloseAll = new MdiCloseAllCommand();
        public static MdiCloseCurrentCommand CMDMdiCloseCurrent = new MdiCloseCurrentCommand();
        public static MdiHorizontalCommand CMDMdiHorizontal = new MdiHorizontalCommand();
        public static MdiVerticalCommand CMDMdiVertical = new MdiVerticalCommand();
        /// <summary>
        /// New*Moni commands have plain, FromCIRContextMenuResourceQueryPage and NewPage* entry
        /// points. These are separate classes and separate instances, so opening a monitor from the
        /// query page runs different code from the plain menu command.
        /// </summary>
        public static NewAppMoniCommand CMDNewAppMoni = new NewAppMoniCommand();
        public static NewFlowMoniCommand CMDNewFlowMoni = new NewFlowMoniCommand();
        public static NewFlowMoniFromCIRContextMenuResourceQueryPageCommand CMDNewFlowMoniFromCIRContextMenuResourceQueryPage = new NewFlowMoniFromCIRContextMenuResourceQueryPageCommand();
        public static NewGraphMoniCommand CMDNewGraphMoni = new NewGraphMoniCommand();
        public static NewGraphMoniFromCIRContextMenuResourceQueryPageCommand CMDNewGraphMoniFromCIRContextMenuResourceQueryPage = new NewGraphMoniFromCIRContextMenuResourceQueryPageCommand();
        public static NewJobMoniCommand CMDNewJobMoni = new NewJobMoniCommand();
        public static NewJobMoniFromCIRContextMenuResourceQueryPageCommand CMDNewJobMoniFromCIRContextMenuResourceQueryPage = new NewJobMoniFromCIRContextMenuResourceQueryPageCommand();
        public static NewModulMoniCommand CMDNewModulMoni = new NewModulMoniCommand();
        public static NewModulMoniFromCIRContextMenuResourceQueryPageCommand CMDNewModulMoniFromCIRContextMenuResourceQueryPage = new NewModulMoniFromCIRContextMenuResourceQueryPageCommand();
        public static NewMoniFromTreeCommand CMDNewMoniFromTree = new NewMoniFromTreeCommand();
        public static NewMoniTitleMoniCommand CMDNewMoniTitleMoni = new NewMoniTitleMoniCommand();
        public static NewMoniTitleMoniFromCIRContextMenuResourceQueryPageCommand CMDNewMoniTitleMoniFromCIRContextMenuResourceQueryPage = new NewMoniTitleMoniFromCIRContextMenuResourceQueryPageCommand();
        public static NewPageFlowMoniCommand CMDNewPageFlowMoni = new NewPageFlowMoniCommand();
        public static NewPageGraphMoniCommand CMDNewPageGraphMoni = new NewPageGraphMoniCommand();
        public static NewPageJobMoniFromCurrentItemCommand CMDNewPageJobMoniFromCurrentItem = new NewPageJobMoniFromCurrentItemCommand();
        public static NewPageJobMoniFromTotalPanelCommand CMDNewPageJobMoniFromTotalPanel = new NewPageJobMoniFromTotalPanelCommand();
        public static NewPageModulMoniCommand CMDNewPageModulMoni = new NewPageModulMoniCommand();
        public static NewPageMoniTitleMoniCommand CMDNewPageMoniTitleMoni = new NewPageMoniTitleMoniCommand();
        public static RelationAndTreeToErroItemCommand CMDRelationAndTreeToErroItem = new RelationAndTreeToErroItemCommand();
        public static RelationAndTreeToNextActiveCommand CMDRelationAndTreeToNextActive = new RelationAndTreeToNextActiveCommand();
        public static RelationAndTreeToSelectedCommand CMDRelationAndTreeToSelected = new RelationAndTreeToSelectedCommand();
        public static ResourceTreeCollapseAllCommand CMDResourceTreeCollapseAll = new ResourceTreeCollapseAllCommand();
        public static ResourceTreeExpandAllCommand CMDResourceTreeExpandAll = new ResourceTreeExpandAllCommand();
        public static ResourceTreeRefreshCommand CMDResourceTreeRefresh = new ResourceTreeRefreshCommand();
        public static ShowAppAttributeFromMdiCommand CMDShowAppAttributeFromMdi = new ShowAppAttributeFromMdiCommand();
        public static ShowAppAttributeFromResourceTreeCommand CMDShowAppAttributeFromResourceTree = new ShowAppAttributeFromResourceTreeCommand();
        public static ShowDispatchingLogCommand CMDShowDispatchingLog = new ShowDispatchingLogCommand();
        public static ShowDispatchingLogFromResourceTreeCommand CMDShowDispatchingLogFromResourceTree = new ShowDispatchingLogFromResourceTreeCommand();
        /// <summary>
        /// This field holds a ShowFlowAttributeFromMoniPageCommand: the same class as the next
        /// field, but a separate instance. Its name says query-page context menu while its class is
        /// the monitor-page one, and any state kept in one instance is not seen by the other.
        /// </summary>
        public static ShowFlowAttributeFromMoniPageCommand CMDShowFlowAttributeFromCIRContextMenuResourceQueryPage = new ShowFlowAttributeFromMoniPageCommand();
        public static ShowFlowAttributeFromMoniPageCommand CMDShowFlowAttributeFromMoniPage = new ShowFlowAttributeFromMoniPageCommand();
        public static ShowFlowAttributeFromResourceTreeCommand CMDShowFlowAttributeFromResourceTree = new ShowFlowAttributeFromResourceTreeCommand();
        public static ShowFlowCustomCommand CMDShowFlowCustom = new ShowFlowCustomCommand();
        /// <summary>
        /// Same arrangement as the flow-attribute pair above: ShowFlowVariableFromMoniPageCommand
        /// is instantiated twice, once under each field name.
        /// </summary>
        public static ShowFlowVariableFromMoniPageCommand CMDShowFlowVariableFromCIRContextMenuResourceQueryPage = new ShowFlowVariableFromMoniPageCommand();
        public static ShowFlowVariableFromMoniPageCommand CMDShowFlowVariableFromMoniPage = new ShowFlowVariableFromMoniPageCommand();
        public static ShowFlowVariableFromResourceTreeCommand CMDShowFlowVariableFromResourceTree = new ShowFlowVariableFromResourceTreeCommand();
        /// <summary>
        /// Unlike the rest, three fields keep a Command suffix in their names:
        /// CMDShowHelpGuideCommand, CMDShowSysAboutCommand and CMDShowUseHelpCommand. Refer to them
        /// by these exact names.
        /// </summary>
        public static ShowHelpGuideCommand CMDShowHelpGuideCommand = new ShowHelpGuideCommand();
        public static ShowJobAttributeCommand CMDShowJobAttribute = new ShowJobAttributeCommand();
        public static ShowJobAttributeFromCIRContextMenuResourceQueryPageCommand CMDShowJobAttributeFromCIRContextMenuResourceQueryPage = new ShowJobAttributeFromCIRContextMenuResourceQueryPageCommand();
        public static ShowJobLogCommand CMDShowJobLog = new ShowJobLogCommand();
        /// <summary>
        /// The field name contains CIRContextMenu, but the class is
        /// ShowModulAttributeFromContextMenuResourceQueryPageCommand, without CIR. Search by the
        /// class name when tracing this entry point.
        /// </summary>
        public static ShowModulAttributeFromContextMenuResourceQueryPageCommand CMDShowModulAttributeFromCIRContextMenuResourceQueryPage = new ShowModulAttributeFromContextMenuResourceQueryPageCommand();
        public static ShowModulAttributeFromResourceTreeCommand CMDShowModulAttributeFromResourceTree = new ShowModulAttributeFromResourceTreeCommand();
        public static ShowModulCodeFromCIRContextMenuResourceQueryPageCommand CMDShowModulCodeFromCIRContextMenuResourceQueryPage = new ShowModulCodeFromCIRContextMenuResourceQueryPageCommand();
        public static ShowModulCodeFromMoniPageCommand CMDShowModulCodeFromMoniPage = new ShowModulCodeFromMoniPageCommand();
        public static ShowModulCodeFromResourceTreeCommand CMDShowModulCodeFromResourceTree = new ShowModulCodeFromResourceTreeCommand();
        public static ShowModuleFlowResourceCommand CMDShowModuleFlowResource = new ShowModuleFlowResourceCommand();
        public static ShowModuleStatusBarCommand CMDShowModuleStatusBar = new ShowModuleStatusBarCommand();
        public static ShowModuleToolBarCommand CMDShowModuleToolBar = new ShowModuleToolBarCommand();
        public static ShowModuleWindowsListCommand CMDShowModuleWindowsList = new ShowModuleWindowsListCommand();
        public static ShowResourceQueryMdiChildCommand CMDShowResourceQueryMdiChild = new ShowResourceQueryMdiChildCommand();
        public static ShowSysAboutCommand CMDShowSysAboutCommand = new ShowSysAboutCommand();
        public static ShowToolSettingCommand CMDShowToolSetting = new ShowToolSettingCommand();
        public static ShowUseHelpCommand CMDShowUseHelpCommand = new ShowUseHelpCommand();
        /// <summary>
        /// Entering and leaving fullscreen are two separate commands, not one toggle. Commands
        /// itself holds no screen state, so whatever the two share lives outside this class.
        /// </summary>
        public static SystemFullscreenCommand CMDSystemFullscreen = new SystemFullscreenCommand();
        public static SystemFullscreenExitCommand CMDSystemFullscreenExit = new SystemFullscreenExitCommand();
    }
}
