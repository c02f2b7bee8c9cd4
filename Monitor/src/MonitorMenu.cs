/*
 * Builds the main window's top menu bar of seven submenus and opens any of them by type. It also
 * defines the online-monitor submenu, whose items bind shared commands and keyboard shortcuts and
 * whose KeyUp handles the N and X keys. The window menu needs Global.MainForm.MMdiManager, so the
 * bar must be built after the main form's MDI manager exists.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WELVEMEX;
using CIRData;
using CIRComm;
using CIRResources;

using Monitor.Control;

namespace Monitor
{
    #region 菜单对象基类
    /// <summary>
    /// 监控 菜单
    /// </summary>
    public class MonitorMenu : CIRMenu
    {
        /// <summary>
        /// One value per top-level submenu, in the same order the submenus are added to Items.
        /// </summary>
        public enum MenuType
        {
            Moni, Flow, Job, Query, View, Window, Help
        }
         
        /// <summary>
        /// Submenus are built at field initialisation. mWindowMenu is the exception: it is created
        /// in InitMenu because its constructor takes the main form's MDI manager.
        /// </summary>
        private MoniMenu mMoniMenu = new MoniMenu();
        private FlowMenu mFlowMenu = new FlowMenu();
        private JobMenu mJobMenu = new JobMenu();
        private QueryMenu mQueryMenu = new QueryMenu();
        private ViewMenu mViewMenu = new ViewMenu();
        private WindowMenu mWindowMenu;
        private HelpMenu mHelpMenu = new HelpMenu();

        public ViewMenu MViewMenu
        {
            get { return mViewMenu; }
        }

        /// <summary>
		/// 初始化菜单
		/// </summary>
        private void InitMenu()
        {
            // Places the menu bar in row 0, column 0 of its parent grid.
            SetValue(Grid.ColumnProperty, 0);
            SetValue(Grid.RowProperty, 0);
            Items.Add(mMoniMenu);
            Items.Add(mFlowMenu);
            Items.Add(mJobMenu);
            Items.Add(mQueryMenu);
            Items.Add(mViewMenu);
            mWindowMenu = new WindowMenu(Global.MainForm.MMdiManager);
            Items.Add(mWindowMenu);
            Items.Add(mHelpMenu);

            this.Name = "menu";
            this.Height = 25;
        }

        /// <summary>
        /// 打开子菜单
        /// </summary>
        /// <param name="type"></param>
        public void OpenSubMenu(MenuType type)
        {
            // A type that matches no case leaves subMenu null, and nothing is opened.
            CIRMenuItem subMenu = null;
            switch (type)
            {
                case MenuType.Moni:
                    subMenu = mMoniMenu;
                    break;
                case MenuType.Flow:
                    subMenu = mFlowMenu;
                    break;
                case MenuType.Job:
                    subMenu = mJobMenu;
                    break;
                case MenuType.Query:
                    subMenu = mQueryMenu;
                    break;
                case MenuType.View:
                    subMenu = mViewMenu;
                    break;
                case MenuType.Window:
                    subMenu = mWindowMenu;
                    break;
                case MenuType.Help:
                    subMenu = mHelpMenu;
                    break;
            }

            if (subMenu != null)
            {
                // The dropdown is opened and focus moved to its first item so keyboard navigation
                // starts inside it. An empty submenu focuses its own header instead.
                subMenu.IsSubmenuOpen = true;
                if (subMenu.Items.Count > 0)
                {
                    (subMenu.Items[0] as CIRMenuItem).Focus();
                }
                else
                {
                    subMenu.Focus();
                }
            }
        }

        /// <summary>
        /// 打开Mdi管理窗体
        /// </summary>
        public void OpenMdiListDialogWindow()
        {
            // Shows the MDI window list modally; the call returns when the dialog closes.
            UI.MdiWindowsListDialogWindow my_wind = new UI.MdiWindowsListDialogWindow(Global.MainForm.MMdiManager);
            my_wind.ShowDialog();
        }

        public MonitorMenu()
        {
            InitMenu();
        }
    }
    #endregion

    #region 模块监控菜单
    /// <summary>
    /// 监控 菜单
    /// </summary>
    public class MoniMenu : CIRMenuItem
    {
        private CIRMenuItem mNewMoniMenuItem;//新建
        private CIRMenuItem mMoniJobRelationMenuItem;//任务流向
        private CIRMenuItem mMoniSystemReLoginMenuItem;//重新登陆
        private CIRMenuItem mMoniSystemLoginoffMenuItem;//账户注销
        private CIRMenuItem mMoniSystemCloseMenuItem;//退出

        private CIRMenuItem mMdiCloseMenuItem;//关闭当前Mdi窗口
        private CIRMenuItem mMdiCloseAllMenuItem;//关闭所有打开的Mdi

        private void InitMenu()
        {
            // The parent item gets no command; its existing items are cleared, then the six
            // monitor entries are added in two separator-divided groups, each with its shortcut
            // constant.
            mNewMoniMenuItem = AddCIRMenuItem("新建监控(N)", null, ECommonICON.BMNewMoniWin);
            mNewMoniMenuItem.Items.Clear();
            mNewMoniMenuItem.AddCIRMenuItem("工程监控", Commands.CMDNewAppMoni,
                ECommonICON.BMAppMonitor, MainWindowCommandBinding.CTRL_P);
            mNewMoniMenuItem.AddCIRMenuItem("流程监控", Commands.CMDNewFlowMoni,
                ECommonICON.NULLICON, MainWindowCommandBinding.CTRL_L);
            mNewMoniMenuItem.AddSeparator();
            mNewMoniMenuItem.AddCIRMenuItem("模块监控", Commands.CMDNewModulMoni,
                ECommonICON.BMModuleMonitor, MainWindowCommandBinding.CTRL_M);
            mNewMoniMenuItem.AddCIRMenuItem("标签监控", Commands.CMDNewMoniTitleMoni,
                ECommonICON.NULLICON, MainWindowCommandBinding.CTRL_T);
            mNewMoniMenuItem.AddCIRMenuItem("图形监控", Commands.CMDNewGraphMoni,
                ECommonICON.BMRelationMonitor, MainWindowCommandBinding.CTRL_G);
            mNewMoniMenuItem.AddSeparator();
            mNewMoniMenuItem.AddCIRMenuItem("任务监控", Commands.CMDNewJobMoni,
                ECommonICON.BMJobMonitor, MainWindowCommandBinding.CTRL_J);

            AddSeparator();
            // Close and Close All bind the shared MDI commands with the Common binding.
            mMdiCloseMenuItem = AddCIRMenuItem("关闭", Commands.CMDMdiCloseCurrent,
                ECommonICON.NULLICON, MainWindowCommandBinding.Common);
            mMdiCloseAllMenuItem = AddCIRMenuItem("关闭所有", Commands.CMDMdiCloseAll,
                ECommonICON.BMCloseAll, MainWindowCommandBinding.Common);

            AddSeparator();
            // Exit gets its own SystemCloseCommand instance and the ALT_F4 binding.
            mMoniSystemCloseMenuItem = AddCIRMenuItem("退出(X)",
                new SystemCloseCommand(), ECommonICON.BMSysQuit, MainWindowCommandBinding.ALT_F4);

            // KeyUp gives the N and X letters shown in the headers their behaviour while this
            // submenu has focus.
            KeyUp += new KeyEventHandler(MoniMenu_KeyUp);
        }

        /// <summary>
        /// N opens the new-monitor submenu and focuses its first entry, as OpenSubMenu does. X
        /// closes the main form directly, without going through SystemCloseCommand.
        /// </summary>
        private void MoniMenu_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.N)
            {
                mNewMoniMenuItem.IsSubmenuOpen = true;
                if (mNewMoniMenuItem.Items.Count > 0)
                {
                    (mNewMoniMenuItem.Items[0] as CIRMenuItem).Focus();
                }
                else
                {
                    mNewMoniMenuItem.Focus();
                }

            }
            else if (e.Key == Key.X)
            {
                Global.MainForm.Close();
            }
        }

        /// <summary>
        /// The header text is passed to the base item before the items are built.
        /// </summary>
        public MoniMenu()
            : base("在线监控(M)")
        {
            InitMenu();
        }
    }
    #endregion

}
