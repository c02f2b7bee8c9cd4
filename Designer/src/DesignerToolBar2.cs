/*
 * Main window toolbar of view and help buttons, each bound to a shared command from Commands. The
 * constructor names the bar and adds the view group, then the help group, with
 * UserControlSeparator items between groups. When the bar loads, it subscribes to selection
 * changes in the resource tree and the document host. Those handlers enable the variable editor
 * button and the module code and relation buttons. The toolbar and status bar toggle buttons are
 * exposed so other code can read or set their state.
 */
using WELVEMEX;
using CIRResources;
using System.Windows.Controls;
using CIRData;

namespace Designer
{
    public class DesignerToolBar2 : CIRMainToolBar
    {
        UserContrlToolButton tbResourceTree;//资源管理器
        UserContrlToolButton tbModulDesignerCode;//流程设计器代码窗口编辑器
        UserContrlToolButton tbModulDesignerRelation;//流程设计器模块关系图
        UserContrlToolButton tbErrMsgForm;//错误列表窗口
        UserContrlToolButton tbSearchResultForm;//搜索结果列表窗口
        UserContrlToolButton tbNodeBox;//工具箱
        UserContrlToolButton tbPropertyForm;//属性窗口
        UserContrlToolButton tbVariable;
        UserContrlToolButton tbFlowCompileInfo;

        UserContrlToolButton tbHelpIndex;
        UserContrlToolButton tbUseHelp;
        UserContrlToolButton tbHelpGuide;
        UserContrlToolButton tbSysAbout;


        /// <summary>
        /// Toggle button for the main toolbar, created with two tooltips for its two states.
        /// </summary>
        UserContrlToolButton mBtnToolBar;
        public UserContrlToolButton MBtnToolBar
        {
            get { return mBtnToolBar; }
        }

        UserContrlToolButton mBtnStatusBar;
        public UserContrlToolButton MBtnStatusBar
        {
            get { return mBtnStatusBar; }
        }

        //视图菜单
        private void ViewButton()
        {
            mBtnToolBar = base.AddCMDSelectButton(Commands.CMDShowMainToolBar,
                CIRResources.ECommonICON.BMToolBar, "隐藏工具栏", "显示工具栏");
            // Both select buttons start with HasSelect and IsSelect set to true.
            mBtnToolBar.HasSelect = true;
            mBtnToolBar.IsSelect = true;

            mBtnStatusBar = base.AddCMDSelectButton(Commands.CMDShowStatusBar,
                CIRResources.ECommonICON.BMStatusBar, "隐藏状态栏", "显示状态栏");
            mBtnStatusBar.HasSelect = true;
            mBtnStatusBar.IsSelect = true;

            tbResourceTree = base.AddCMDButton(Commands.CMDShowResourceTree, CIRResources.ECommonICON.BMResourceTree, "资源管理器(F8)");
            tbPropertyForm = base.AddCMDButton(Commands.CMDShowPropertyForm, CIRResources.ECommonICON.BMAllProperty, "属性(F9)");
            tbNodeBox = base.AddCMDButton(Commands.CMDShowNodeBox, CIRResources.ECommonICON.BMNodeBox, "工具箱(F10)");
            
            //基础对象
            this.AddChild(new UserControlSeparator());

            tbModulDesignerCode = base.AddCMDButton(Commands.CMDShowModulXmlEditor, CIRResources.ECommonICON.BMModulCode, "模块代码(F12)");
            tbModulDesignerRelation = base.AddCMDButton(Commands.CMDShowModulJobRelation, CIRResources.ECommonICON.BMModulJobRelation, "模块视图(F11)");

            tbVariable = base.AddCMDButton(Commands.CMDShowEditVariable, CIRResources.ECommonICON.BMResourceNodeFlowVariable, "变量编辑器");
            // Starts disabled; MTreeView_SelectedItemChanged enables it once a flow or parameter
            // container is selected in the resource tree.
            tbVariable.IsEnabled = false;
            
            this.AddChild(new UserControlSeparator());

            tbErrMsgForm = base.AddCMDButton(Commands.CMDShowErrMsgForm, CIRResources.ECommonICON.BMModulCodeErrorList, "代码错误列表(Ctrl+W)");
            tbSearchResultForm = base.AddCMDButton(Commands.CMDShowSearchResultForm, CIRResources.ECommonICON.BMModulCodeSearchResultList, "查询结果列表(Ctrl+R)");
            tbFlowCompileInfo = base.AddCMDButton(Commands.CMDShowFlowCompileInfo, CIRResources.ECommonICON.BMModulCodeCompileOutput, "编译输出(Ctrl+O)");

            // Handlers are attached on Loaded rather than here, and they reach through
            // Global.MainForm.
            this.Loaded += new System.Windows.RoutedEventHandler(DesignerToolBar2_Loaded);
        }

        /// <summary>
        /// Relies on Global.MainForm, its resource tree and its document host all existing by the
        /// time the toolbar is loaded.
        /// </summary>
        void DesignerToolBar2_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            var resourcetree = Global.MainForm.MAvalonDockCtl.MDockableContentResourceTree.MUserControlResourceTree;
            resourcetree.MTreeView.SelectedItemChanged += new System.Windows.RoutedPropertyChangedEventHandler<object>(MTreeView_SelectedItemChanged);
            Global.MainForm.DocumentHost.SelectionChanged += DocumentHost_SelectionChanged;
        }

        void DocumentHost_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // The code and relation buttons are enabled while at least one document is open in the
            // host, of any kind; with zero documents both are disabled.
            if (Global.MainForm.DocumentHost.Items.Count > 0)
            {
                tbModulDesignerCode.IsEnabled = true;
                tbModulDesignerRelation.IsEnabled = true;
            }
            else
            {
                tbModulDesignerCode.IsEnabled = false;
                tbModulDesignerRelation.IsEnabled = false;
            }
        }

        void MTreeView_SelectedItemChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<object> e)
        {
            var resourcetree = Global.MainForm.MAvalonDockCtl.MDockableContentResourceTree.MUserControlResourceTree;

            // Reads the tree's SelectedItem rather than the event arguments. A flow or parameter
            // container enables the variable editor; anything else, including null, disables it.
            if (resourcetree.SelectedItem is CData_Flow || resourcetree.SelectedItem is CDataContainer_Para )
            {
                tbVariable.IsEnabled = true;
            }
            else 
            {
                tbVariable.IsEnabled = false;
            }
        }

        //帮助菜单
        private void HelpButton()
        {
            // The help group follows the view group behind its own separator.
            this.AddChild(new UserControlSeparator());
            tbUseHelp = base.AddCMDButton(Commands.CMDShowUseHelpCommand, CIRResources.ECommonICON.BMUseHelp, "使用帮助(F1)");
            tbHelpGuide = base.AddCMDButton(Commands.CMDShowHelpGuideCommand, CIRResources.ECommonICON.BMHelpGuide, "快速指南");            
            tbSysAbout = base.AddCMDButton(Commands.CMDShowSysAboutCommand, CIRResources.ECommonICON.BMSysAbout, "关于");
        }

        private void InitToolBar()
        {
            this.Name = "formToolBar";

            // ViewButton runs before HelpButton, so the view buttons appear first on the bar.
            ViewButton();
            HelpButton();
        }

        public DesignerToolBar2()
        {
            InitToolBar();
        }
    }
}
