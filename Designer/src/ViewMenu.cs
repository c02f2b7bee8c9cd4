/*
 * Builds the View menu: items that show the main panes, editors and tool windows, grouped by
 * separators, with keyboard shortcuts where they are given. The toolbar and status bar items start
 * checked and are exposed as properties so that other code can reach their check state.
 */
using System.Windows.Controls;
using System.Windows;

using WELVEMEX;
using CIRResources;

namespace Designer
{
    public class ViewMenu : CIRMenuItem
    {
        #region MENU
        CIRMenuItem mResourceTreeMenuItem;
        CIRMenuItem mModulDesignerCodeMenuItem;
        CIRMenuItem mModulDesignerRelationMenuItem;
        CIRMenuItem mErrMsgFormMenuItem;
        CIRMenuItem mSearchResultFormMenuItem;
        CIRMenuItem mNodeBoxMenuItem;
        CIRMenuItem mPropertyFormMenuItem;
        CIRMenuItem mVariableMenuItem;
        CIRMenuItem mFlowCompileInfoMenuItem;
        CIRMenuItem mModulToolBarMenuItem;
        CIRMenuItem mModulStatusBarMenuItem;
        #endregion

        public CIRMenuItem MModulToolBarMenuItem 
        {
            get
            {
                return mModulToolBarMenuItem;
            }
        }

         public CIRMenuItem MModulStatusBarMenuItem 
        {
            get
            {
                return mModulStatusBarMenuItem;
            }
        }

       
        public ViewMenu() : base("视图(V)")
        {
            // These two items use the shared command objects in Commands, while the pane items
            // below create their own command instances.
            mModulToolBarMenuItem = this.AddCIRMenuItem("工具栏", Commands.CMDShowMainToolBar, ECommonICON.BMToolBar);
            mModulToolBarMenuItem.IsChecked = true;
            mModulStatusBarMenuItem = this.AddCIRMenuItem("状态栏", Commands.CMDShowStatusBar, ECommonICON.BMStatusBar);
            mModulStatusBarMenuItem.IsChecked =true;
            this.AddSeparator();

            // Shortcut keys come from MainWindowCommandBinding; items added without one have no
            // shortcut.
            mResourceTreeMenuItem = this.AddCIRMenuItem("资源管理器", new ShowResourceTreeCommand(), ECommonICON.BMResourceTree, MainWindowCommandBinding.F8);
            this.AddSeparator();

            mModulDesignerCodeMenuItem = this.AddCIRMenuItem("模块代码", new ShowModulXmlEditorCommand(), ECommonICON.BMModulCode,MainWindowCommandBinding.F12);
            mModulDesignerRelationMenuItem = this.AddCIRMenuItem("模块视图", new ShowModulJobRelationCommand(), ECommonICON.BMModulJobRelation, MainWindowCommandBinding.F11);
            mVariableMenuItem = this.AddCIRMenuItem("流程变量", new ShowEditVariableCommand(), ECommonICON.BMResourceNodeFlowVariable);
            this.AddSeparator();
            mErrMsgFormMenuItem = AddCIRMenuItem("代码错误列表", new ShowErrMsgFormCommand(), ECommonICON.BMModulCodeErrorList, MainWindowCommandBinding.CTRL_W);
            mSearchResultFormMenuItem = AddCIRMenuItem("查询结果列表", new ShowSearchResultFormCommand(), ECommonICON.BMModulCodeSearchResultList, MainWindowCommandBinding.CTRL_R);
            mFlowCompileInfoMenuItem = AddCIRMenuItem("编译输出", Commands.CMDShowFlowCompileInfo, ECommonICON.BMModulCodeCompileOutput, MainWindowCommandBinding.CTRL_O);
            this.AddSeparator();

            mNodeBoxMenuItem = AddCIRMenuItem("工具箱", new ShowNodeBoxCommand(), ECommonICON.BMNodeBox, MainWindowCommandBinding.F10);
            mPropertyFormMenuItem = AddCIRMenuItem("属性", new ShowPropertyFormCommand(), ECommonICON.BMAllProperty, MainWindowCommandBinding.F9);
        }
    }
}
