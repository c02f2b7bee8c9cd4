/*
 * Builds the view menu with items for the module toolbar, status bar, online resource view and
 * window list, then a separator and a settings item. Only the toolbar and status bar items are
 * exposed as properties, which lets other code read or change their checked state.
 */
using WELVEMEX;
using CIRResources;
using CIRPub;
using Monitor.Control;
using CIRData;

namespace Monitor
{
    /// <summary>
    /// 监视模块视图菜单
    ///</summary>
    public class ViewMenu : CIRMenuItem
    {
        CIRMenuItem mModulToolBarMenuItem;

        CIRMenuItem mModulStatusBarMenuItem;

        CIRMenuItem mModulFlowResourceMenuItem;

        CIRMenuItem mModulWindowsListMenuItem;

        CIRMenuItem mSettingMenuItem;

        #region 属性

        ///<summary>
        /// 监视控件工具栏菜单项
        ///</summary>
        public CIRMenuItem MModulToolBarMenuItem { get { return this.mModulToolBarMenuItem; } }

        ///<summary>
        /// 监视控件状态栏菜单项
        ///</summary>
        public CIRMenuItem MModulStatusBarMenuItem { get { return this.mModulStatusBarMenuItem; } }

        #endregion

        #region 方法

        /// <summary>
        /// 初始化菜单项
        ///</summary>
        private void InitMenu()
        {
            this.mModulToolBarMenuItem = this.AddCIRMenuItem("工具栏", Commands.CMDShowModuleToolBar, ECommonICON.BMToolBar);
            // The toolbar and status bar items start checked, and the other items are left
            // unchecked.
            this.mModulToolBarMenuItem.IsChecked = true;
            this.mModulStatusBarMenuItem = this.AddCIRMenuItem("状态栏", Commands.CMDShowModuleStatusBar, ECommonICON.BMStatusBar);
            this.mModulStatusBarMenuItem.IsChecked = true;
            // Only the resource view item passes a binding, F8; the others use the overload
            // without one.
            this.mModulFlowResourceMenuItem = this.AddCIRMenuItem("在线资源视图", Commands.CMDShowModuleFlowResource, ECommonICON.BMResourceTree, MainWindowCommandBinding.F8);
            this.mModulWindowsListMenuItem = this.AddCIRMenuItem("窗口列表", Commands.CMDShowModuleWindowsList, ECommonICON.BMWindowsList);
            this.AddSeparator();
            this.mSettingMenuItem = this.AddCIRMenuItem("设置", Commands.CMDShowToolSetting, ECommonICON.BMToolSetting);
        }

        #endregion

        #region 重写

        //构造实例
        public ViewMenu()
            : base("视图(V)")
        {
            // The header is set by the base constructor before InitMenu adds the items.
            InitMenu();
        }

        #endregion 
    }
}
