/*
 * Holds one shared, statically created instance of each designer command, grouped by the menu or
 * feature that uses it. Menus bind to these fields; FileMenu and ContextMenuApp, for example, pass
 * Commands.CMD objects to their items. As a result, a single command object is reused in every
 * place it appears and on every run, and any per-instance state lasts for the whole application.
 * All the instances are built together when the class is first touched, so constructor work such
 * as setting WaitText happens only once.
 */
using CIRData;
using WELVEMEX;
using CIRResources;
using CIRComm;
using CIRPub;

namespace Designer { 
    /// <summary>
    /// 命令
    /// </summary>
    public static class Commands
    { 
        #region 视图 三级菜单
        /// <summary>
        /// View menu commands. CMDShowPropertyForm also backs the 工程属性 item in the resource tree
        /// context menu.
        /// </summary>
        public static ShowResourceTreeCommand CMDShowResourceTree = new ShowResourceTreeCommand();
        public static SplitCodoFormCommand CMDSplitCodoForm = new SplitCodoFormCommand();
        public static ShowErrMsgFormCommand CMDShowErrMsgForm = new ShowErrMsgFormCommand();
        public static ShowSearchResultFormCommand CMDShowSearchResultForm = new ShowSearchResultFormCommand();
        public static ShowNodeBoxCommand CMDShowNodeBox = new ShowNodeBoxCommand();
        public static ShowPropertyFormCommand CMDShowPropertyForm = new ShowPropertyFormCommand();
        #endregion
       
        #region 工程 三级菜单
        /// <summary>
        /// Project commands. CMDShowEditVariable opens the variable editor for the flow found from
        /// the resource tree's selection; it does nothing when no flow can be found.
        /// </summary>
        public static GoToModulLineCommand CMDGoToModulLine = new GoToModulLineCommand();
        public static CompileModulTreeToCodeCommand CMDCompileModulTreeToCode = new CompileModulTreeToCodeCommand();
        public static ShowEditVariableCommand CMDShowEditVariable = new ShowEditVariableCommand();
        public static ShowModulDesignerCommand CMDShowModulDesigner = new ShowModulDesignerCommand();
        public static ShowModulJobRelationCommand CMDShowModulJobRelation = new ShowModulJobRelationCommand();
        public static ShowModulXmlEditorCommand CMDShowModulXmlEditor = new ShowModulXmlEditorCommand();

        public static ShowDockFormListDialogCommand CMDShowDockFormListDialog = new ShowDockFormListDialogCommand();
        #endregion

        #region 窗口 二级菜单
        /// <summary>
        /// CMDShowMainToolBar flips the View menu's toolbar check item and copies the new state to
        /// the toolbar button and to MainForm.IsShowToolBar.
        /// </summary>
        public static ShowMainToolBarCommand CMDShowMainToolBar = new ShowMainToolBarCommand();
        public static ShowStatusBarCommand CMDShowStatusBar = new ShowStatusBarCommand();
        #endregion

        #region  一级菜单
        #region 文件 二级菜单
        /// <summary>
        /// These fields back the File menu's New submenu and its close and save items. The two
        /// close commands are enabled only while the document host has at least one item.
        /// </summary>
        public static NewItemFlowCommand CMDNewItemFlow = new NewItemFlowCommand();
        public static NewItemModulCommand CMDNewItemModul = new NewItemModulCommand();

        public static SaveDocumentCommand CMDSaveDocument = new SaveDocumentCommand();
        public static SaveAllDocumentCommand CMDSaveAllDocument = new SaveAllDocumentCommand();
        public static CloseOneDocumentCommand CMDCloseOneDocument = new CloseOneDocumentCommand();
        public static CloseAllDocumentCommand CMDCloseAllDocument = new CloseAllDocumentCommand();

        #endregion

        #region 流程 二级菜单
        /// <summary>
        /// CMDNewFlow is also the 新增流程 item in the resource tree context menu.
        /// </summary>
        public static NewFlowCommand CMDNewFlow = new NewFlowCommand();
        public static DeleteFlowCommand CMDDeleteFlow = new DeleteFlowCommand();
        public static NewModulCommand CMDNewModul = new NewModulCommand();
        public static DeleteModulCommand CMDDeleteModul = new DeleteModulCommand();             
        #endregion

        #region 帮助 二级菜单
        public static ShowHelpIndexCommand CMDShowHelpIndexCommand = new ShowHelpIndexCommand();
        public static ShowUseHelpCommand CMDShowUseHelpCommand = new ShowUseHelpCommand();
        public static ShowHelpGuideCommand CMDShowHelpGuideCommand = new ShowHelpGuideCommand();
        public static ShowSysAboutCommand CMDShowSysAboutCommand = new ShowSysAboutCommand();
        #endregion

        #region 系统 二级菜单

        /// <summary>
        /// The system commands here and those under 系统相关 are separate objects with separate types.
        /// CMDDesignerQuit is the one the File menu's exit item uses, bound to ALT_F4.
        /// </summary>
        public static SystemReLoginCommand CMDSystemReLogin = new SystemReLoginCommand();
        public static SystemLoginoffCommand CMDSystemLoginoff = new SystemLoginoffCommand();
        public static SystemCloseCommand CMDSystemClose = new SystemCloseCommand();

        #endregion
        #endregion

        #region 解析迁入迁出
        public static RelationAndTreeToSelectedCommand CMDRelationAndTreeToSelected = new RelationAndTreeToSelectedCommand();
        #endregion

        #region 流程编译相关
        /// <summary>
        /// Shows the dockable flow compile information pane.
        /// </summary>
        public static ShowFlowCompileInfoCommand CMDShowFlowCompileInfo = new ShowFlowCompileInfoCommand(); 
        #endregion

        #region 系统相关
        public static DesignerReloginCommand CMDDesignerRelogin = new DesignerReloginCommand();
        public static DesignerLoginOffCommand CMDDesignerLoginOff = new DesignerLoginOffCommand();
        public static DesignerQuitCommand CMDDesignerQuit = new DesignerQuitCommand(); 
        #endregion

        #region 文件菜单
        public static CompileFlowCommand CMDCompileFlow = new CompileFlowCommand();
        public static PublishFlowCommand CMDPublishFlow = new PublishFlowCommand();
        public static FlowCheckInCommand CMDFlowCheckIn = new FlowCheckInCommand();
        public static FlowCheckOutCommand CMDFlowCheckOut = new FlowCheckOutCommand();
        public static AllFlowCheckInCommand CMDAllFlowCheckIn = new AllFlowCheckInCommand();
        #endregion   

        #region 编辑菜单
        /// <summary>
        /// Text editor commands for the Edit menu. The undo-style paste and redo commands act only
        /// when the active document is a module designer whose ModulDesigner is not in view mode,
        /// and they work by sending a key chord to the editor's active text area.
        /// </summary>
        public static TextEditorRepealCommand CMDTextEditorRepeal = new TextEditorRepealCommand();
        public static TextEditorRedoCommand CMDTextEditorRedo = new TextEditorRedoCommand();
        public static TextEditorCutCommand CMDTextEditorCut = new TextEditorCutCommand();
        public static TextEditorCopyCommand CMDTextEditorCopy = new TextEditorCopyCommand();
        public static TextEditorPlastCommand CMDTextEditorPlast = new TextEditorPlastCommand();
        public static TextEditorDeleteCommand CMDTextEditorDelete = new TextEditorDeleteCommand();

        public static TextEditorAllSelectCommand CMDTextEditorAllSelect = new TextEditorAllSelectCommand();

        public static OpenFormTextEditorSearchAndReplaceCommand CMDOpenFormTextEditorSearchAndReplace = new OpenFormTextEditorSearchAndReplaceCommand();
        public static TextEditorFindNextCommand CMDTextEditorFindNext = new TextEditorFindNextCommand();
        /// <summary>
        /// The field name ends in ReplaceNext, but its type is TextEditorReplaceCommand.
        /// </summary>
        public static TextEditorReplaceCommand CMDTextEditorReplaceNext = new TextEditorReplaceCommand();
        /// <summary>
        /// This instance keeps its own CtlSearchAndReplace helper. Because the instance is static,
        /// the same helper is reused on every replace-all and lives as long as the application.
        /// </summary>
        public static TextEditorReplaceAllCommand CMDTextEditorReplaceAll = new TextEditorReplaceAllCommand();

        public static TextEditorNewModulFromSelectedTextCommand CMDTextEditorNewModulFromSelectedText = new TextEditorNewModulFromSelectedTextCommand();
        public static TextEditorAutoWrapCommand CMDTextEditorAutoWrap = new TextEditorAutoWrapCommand();
        public static TextEditorFormatXMLCommand CMDTextEditorFormatXML = new TextEditorFormatXMLCommand();

        #endregion

        #region 界面布局相关
        public static DockFloatCommand CMDDockFloat = new DockFloatCommand();
        public static DockRelyCommand CMDDockRely = new DockRelyCommand();
        public static DockTabbedRelyCommand CMDDockTabbedRely = new DockTabbedRelyCommand();
        public static DockAutoHideCommand CMDDockAutoHide = new DockAutoHideCommand();
        public static DockHideCommand CMDDockHide = new DockHideCommand();
        #endregion

        #region 解析树相关
        /// <summary>
        /// Resource tree commands. CMDResourceTreeRefresh reloads the tree control, and the four
        /// expand and collapse fields feed the resource tree context menu.
        /// </summary>
        public static ResourceTreeRefreshCommand CMDResourceTreeRefresh = new ResourceTreeRefreshCommand();

        public static ResourceTreeRootNodeExpandCommand CMDResourceTreeRootNodeExpand = new ResourceTreeRootNodeExpandCommand();
        public static ResourceTreeRootNodeCollpseCommand CMDResourceTreeRootNodeCollpse = new ResourceTreeRootNodeCollpseCommand();

        public static ResourceTreeSelectedNodeExpandCommand CMDResourceTreeSelectedNodeExpand = new ResourceTreeSelectedNodeExpandCommand();
        public static ResourceTreeSelectedNodeCollpseCommand CMDResourceTreeSelectedNodeCollpse = new ResourceTreeSelectedNodeCollpseCommand();
        #endregion
    }
}
