/*
 * Builds the monitor's main window in code. The constructor tiles a background image and calls
 * Global.InitCore with this window. It then creates the menu, toolbar container, navigation panel,
 * MDI container and status bar and places them in grid rows and columns. After that it binds the
 * keyboard shortcuts and adds a login or edition suffix to the title. The show and hide properties
 * collapse a layout row by setting its height to zero, and the navigation panel's form count
 * events resize the navigation and splitter columns. The load and closing handlers show expiry
 * alerts and ask the user to confirm quitting.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using WELVEMEX;
using System.Windows.Forms.Integration;
using CIRPub;
using CIRData;
using CIRComm;
using Monitor.Control;
using CIRResources;
using Monitor.UI;
using WPF.MDI;

namespace Monitor
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : CIRWindow
    {
        /// <summary>
        /// Created in the constructor; only its container is placed in the layout, in column 3 of
        /// the content grid.
        /// </summary>
        private MdiManager mMdiManager;
        private MonitorToolBarContainer mMonitorToolBar;
        private MonitorMenu mMonitorMenu;
        private UserControlNavigationForm mUserControlNavigationForm;
        private CIRStatusBar mStatusBar;
        /// <summary>
        /// Stays null until the constructor has built the whole layout, and Fullscreen reads and
        /// writes it with no null check, so that property fails if used before then.
        /// </summary>
        private Fullscreen mFullscreen;
        /// <summary>
        /// Created when the field is initialised, before the constructor body runs; it is later
        /// placed at the right end of row 0, the row that also holds the menu.
        /// </summary>
        private MaximizedButtonGrid mMaximizedButtonGrid = new MaximizedButtonGrid();



        /// <summary>
        /// 窗口全屏
        /// </summary>
        public bool Fullscreen
        {
            // The Fullscreen helper holds the actual state; this property only forwards to it.
            get { return mFullscreen.IsFullscreen; }
            set { mFullscreen.IsFullscreen = value; }
        }


        #region 是否显示转台
        private bool isShowToolBar = true;
        /// <summary>
        /// 是否显示转台
        /// </summary>
        public bool IsShowToolBar
        {
            get { return isShowToolBar; }
            set
            {
                // A height of 31 shows the toolbar row and 0 collapses it; the same value set
                // twice just reassigns the height.
                if (value)
                {
                    mToolBarRow.Height = new GridLength(31);
                }
                else
                {
                    mToolBarRow.Height = new GridLength(0);
                }

                this.isShowToolBar = value;
            }
        }
        #endregion

        #region 是否显示状态栏
        private bool isShowStatusBar = true;
        /// <summary>
        /// 是否显示状态栏
        /// </summary>
        public bool IsShowStatusBar
        {
            get { return isShowStatusBar; }
            set
            {
                // The status bar lives in row 5; 25 shows it and 0 collapses that row.
                if (value)
                {
                    mStatusBarRow.Height = new GridLength(25);
                }
                else
                {
                    mStatusBarRow.Height = new GridLength(0);
                }

                this.isShowStatusBar = value;
            }
        }
        #endregion

        #region 是否显示菜单栏
        private bool isShowMenu = true;
        /// <summary>
        /// 是否显示菜单栏
        /// </summary>
        public bool IsShowMenu
        {
            get { return isShowMenu; }
            set
            {
                // Row 0 holds both the menu and the maximize button grid, so a height of 0 hides
                // both, not only the menu.
                if (value)
                {
                    mMenuRow.Height = new GridLength(24);
                }
                else
                {
                    mMenuRow.Height = new GridLength(0);
                }

                this.isShowMenu = value;
            }
        }
        #endregion

        /// <summary>
        /// 转台ToolBar容器
        /// </summary>
        public MonitorToolBarContainer MMonitorToolBar
        {
            get { return mMonitorToolBar; }
        }

        /// <summary>
        /// 状态栏
        /// </summary>
        public CIRStatusBar MStatusBar
        {
            get { return mStatusBar; }
        }

        /// <summary>
        /// 菜单栏
        /// </summary>
        public MonitorMenu MMonitorMenu
        {
            get { return mMonitorMenu; }
        }


        /// <summary>
        /// 主窗体
        /// </summary>
        public MdiManager MMdiManager
        {
            get { return mMdiManager; }
        }

        /// <summary>
        /// 导航窗体
        /// </summary>
        public UserControlNavigationForm MNavigationForm
        {
            get { return mUserControlNavigationForm; }
        }

        /// <summary>
        /// 资源树
        /// </summary>
        public ResourceTreeContent MResourceTree
        {
            // Goes through the navigation form's resource tree module, so it works only once the
            // constructor has created mUserControlNavigationForm.
            get { return mUserControlNavigationForm.MResourceTreeModule.MResourceTreeContent; }
        }

        /// <summary>
        /// 最大化按钮Grid
        /// </summary>
        public MaximizedButtonGrid MMaximizedButtonGrid
        {
            get { return mMaximizedButtonGrid; }
        }


        public MainWindow()
        {
            // Must run first so the named grid parts used below (mainPanel, GridContentPanel and
            // the row and column definitions) exist before any child is added.
            InitializeComponent();
            #region 设置背景

            // Repeats the image in 16 by 16 pixel cells in absolute units instead of stretching
            // one copy across the window.
            this.Background = new ImageBrush()
            {
                Viewport = new Rect(0, 0, 16, 16),
                ViewportUnits = BrushMappingMode.Absolute,
                TileMode = TileMode.Tile,
                ImageSource = CIRResources.SImageManager.ImageManager.CommonICON(ECommonICON.MainBackground).Source
            };



            #endregion

            // Called before any child control is created and before the title and alert checks
            // read Global's login type, edition and day count.
            Global.InitCore(this);

            #region 设置菜单栏

            mMdiManager = new MdiManager();
            mMonitorToolBar = new MonitorToolBarContainer();
            mStatusBar = new CIRStatusBar();
            // The socket layer gets the same status bar instance that is added to row 5 below.
            SocketComm.MCIRStatusBar = mStatusBar;
            mMonitorMenu = new MonitorMenu();
            mUserControlNavigationForm = new UserControlNavigationForm();
            // The menu only gets its row here; ShowRegUserInfo is the call that adds it to
            // mainPanel.
            mMonitorMenu.SetValue(Grid.RowProperty, 0);
            ShowRegUserInfo();

            // Shares row 0 with the menu, aligned right with a 3-pixel right margin.
            mMaximizedButtonGrid.SetValue(Grid.RowProperty, 0);
            mMaximizedButtonGrid.VerticalAlignment = VerticalAlignment.Center;
            mMaximizedButtonGrid.HorizontalAlignment = HorizontalAlignment.Right;
            mMaximizedButtonGrid.Margin = new Thickness(0, 0, 3, 0);
            mainPanel.Children.Add(mMaximizedButtonGrid);


            // The container's own constructor already sets row 1, so this only repeats that value.
            mMonitorToolBar.SetValue(Grid.RowProperty, 1);
            mainPanel.Children.Add(mMonitorToolBar );


            // Navigation panel in column 1 and MDI container in column 3; the form count handlers
            // later change the navigation and splitter column widths between them.
            mUserControlNavigationForm.SetValue(Grid.ColumnProperty, 1);
            GridContentPanel.Children.Add(mUserControlNavigationForm);

            mMdiManager.MMdiContainer.SetValue(Grid.ColumnProperty, 3);
            mMdiManager.MMdiContainer.Background = Brushes.Transparent;
            GridContentPanel.Children.Add(mMdiManager.MMdiContainer);

            mStatusBar.SetValue(Grid.RowProperty, 5);
            mainPanel.Children.Add(mStatusBar);


            #endregion

            mFullscreen = new Fullscreen();

            // The closing handler can cancel the close, and the loaded handler runs once the
            // window has been laid out.
            this.Closing += new System.ComponentModel.CancelEventHandler(MainWindow_Closing);
            this.Loaded += new RoutedEventHandler(MainWindow_Loaded);

            mUserControlNavigationForm.FormCountChanging += mUserControlNavigationForm_FormCountChanging;
            mUserControlNavigationForm.FormCountChanged += mUserControlNavigationForm_FormCountChanged;

            // Must come after the navigation form exists, because it reads the resource tree
            // through MResourceTree.
            ShowDefaultJobRelation();
            #region 注册系统命令

            // Each Alt shortcut opens one top-level submenu; the handlers are attached to the
            // Executed events of the shared MainWindowCommandBinding commands.
            MainWindowCommandBinding.ALT_F.Executed += delegate(object sender, ExecutedRoutedEventArgs e)
            {
                mMonitorMenu.OpenSubMenu(MonitorMenu.MenuType.Flow);
            };

            MainWindowCommandBinding.ALT_H.Executed += delegate(object sender, ExecutedRoutedEventArgs e)
            {
                mMonitorMenu.OpenSubMenu(MonitorMenu.MenuType.Help);
            };

            MainWindowCommandBinding.ALT_J.Executed += delegate(object sender, ExecutedRoutedEventArgs e)
            {
                mMonitorMenu.OpenSubMenu(MonitorMenu.MenuType.Job);
            };

            MainWindowCommandBinding.ALT_M.Executed += delegate(object sender, ExecutedRoutedEventArgs e)
            {
                mMonitorMenu.OpenSubMenu(MonitorMenu.MenuType.Moni);
            };

            MainWindowCommandBinding.ALT_Q.Executed += delegate(object sender, ExecutedRoutedEventArgs e)
            {
                mMonitorMenu.OpenSubMenu(MonitorMenu.MenuType.Query);
            };

            MainWindowCommandBinding.ALT_V.Executed += delegate(object sender, ExecutedRoutedEventArgs e)
            {
                mMonitorMenu.OpenSubMenu(MonitorMenu.MenuType.View);
            };

            MainWindowCommandBinding.ALT_W.Executed += delegate(object sender, ExecutedRoutedEventArgs e)
            {
                mMonitorMenu.OpenSubMenu(MonitorMenu.MenuType.Window);
            };


            // Ctrl+Alt+Enter enters fullscreen and Esc leaves it, both through command objects
            // rather than by setting Fullscreen directly.
            MainWindowCommandBinding.CTRL_ALT_ENTER.Executed += delegate(object sender, ExecutedRoutedEventArgs e)
            {
                Commands.CMDSystemFullscreen.Run();
            };

            MainWindowCommandBinding.ESC.Executed += delegate(object sender, ExecutedRoutedEventArgs e)
            {
                Commands.CMDSystemFullscreenExit.Run();
            };


            // F1 runs the use-help command, not the help-index command.
            MainWindowCommandBinding.F1.Executed += delegate(object sender, ExecutedRoutedEventArgs e)
            {
                Commands.CMDShowUseHelpCommand.Run();

            };
            #endregion



            #region 设置标题
            // Any login type other than local or server login leaves the title without a suffix.
            if (Global.LoginType == ELoginType.Local)
            {
                this.Title += "【本地登录】";
            }
            else if (Global.LoginType == ELoginType.Server)
            {
                // SoftType 1 and 2 get their own suffixes, and any other value falls to the
                // default one. For type 2 a YsDays below 1 picks the expired suffix, so YsDays 0
                // gives the expired text and YsDays 1 gives the plain one.
                switch (Global.SoftType)
                {
                    case 1:
                        this.Title += "【普通版】";
                        break;
                    case 2://企业版
                        if (Global.YsDays < 1)
                        {
                            this.Title += "【企业版 已过期】";
                        }
                        else
                        {
                            this.Title += "【企业版】";
                        }
                        break;
                    default://学习版
                        this.Title += "【学习版】";
                        break;
                }
            }

            #endregion


        }

        /// <summary>
        /// 显示默认和Job关系
        /// </summary>
        private void ShowDefaultJobRelation()
        {
            // A null selection or an item of any other type opens nothing.
            if (this.MResourceTree.SelectedItem is CData_Modul)
            {
                Commands.CMDNewGraphMoni.Run();
            }
        }
   

        #region  窗体事件
        /// <summary>
        /// 加载时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            //提示试用期即将到期
            if (Global.YsDays < 30 && Global.YsDays > 0 && Global.SoftType == 2)
            {
                // Only for SoftType 2 with YsDays from 1 to 29; for example, 12 puts 12 into the
                // message. A value of 30 or more shows no alert.
                CIRMessageBox.ShowAlert(string.Format("软件即将过期,剩余天数为{0}天", Global.YsDays));
            }
            //提示使用期已过
            if (Global.YsDays <= 0 && Global.SoftType == 2)
            {
                // Covers 0 and below, so the two ranges do not overlap and at most one alert
                // appears per load.
                CIRMessageBox.ShowAlert("软件已过期,请尽快注册");
            }
        }


        /// <summary>
        /// 窗体正在关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            MessageBoxResult result = CIRMessageBox.ShowConfirm("确定要退出系统吗？");
            // Any result other than Yes sets Cancel, so the window stays open.
            if (result != MessageBoxResult.Yes)
            {
                e.Cancel = true;
            }
        }


        /// <summary>
        /// MDI窗口列表正在发生变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mUserControlNavigationForm_FormCountChanging(object sender, EventArgs e)
        {
            // Before the count changes, the navigation column gets its 240-pixel width back if
            // both the window list and the resource tree are hidden. The Changed handler then sets
            // it to 0 again if both are still hidden afterwards.
            if (sender is UserControlNavigationForm)
            {
                UserControlNavigationForm userControlNavigationForm = sender as UserControlNavigationForm;
                if (userControlNavigationForm.IsShowWindowsList == false && userControlNavigationForm.IsShowResourceTree == false)
                {
                    //恢复到原始位置
                    this.ColNavigation.Width = new GridLength(240);
                }
            }
        }

        /// <summary>
        /// MDI窗口列表发生变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mUserControlNavigationForm_FormCountChanged(object sender, EventArgs e)
        {
            if (sender is UserControlNavigationForm)
            {
                UserControlNavigationForm userControlNavigationForm = sender as UserControlNavigationForm;
                // With both parts hidden, the navigation and splitter columns collapse to 0.
                // Otherwise only the splitter is set back to 3 pixels, and the navigation column
                // keeps the width it already has.
                if (userControlNavigationForm.IsShowWindowsList == false && userControlNavigationForm.IsShowResourceTree == false)
                {
                    this.ColNavigation.Width = new GridLength(0); ;
                    this.ColMainFromSplitter.Width = new GridLength(0);
                }
                else
                {
                    this.ColMainFromSplitter.Width = new GridLength(3); ;
                }
            }
        }

        #endregion


        private void ShowRegUserInfo()
        {
            // Only for SoftType 2 does the header show the registered user name taken from
            // CommInfo; other types leave the header unchanged.
            if (Global.SoftType == 2)
            {
                this.Header = "使用单位：" + CommInfo.mRecvInfo8030.username;
            }

            // The menu is added to mainPanel only here, so the constructor relies on this call for
            // the menu to appear.
            mainPanel.Children.Add(this.mMonitorMenu);
        }

        #region  画边框

        /// <summary>
        /// Builds a tiled brush in 5 by 5 pixel absolute tiles with no stretching. Each tile's
        /// drawing is a 10 by 10 filled square and two one-pixel diagonal lines, the second offset
        /// one pixel to the right.
        /// </summary>
        private DrawingBrush GetDrawingBrush()
        {

            DrawingBrush db = new DrawingBrush();
            db.TileMode = TileMode.Tile;
            db.Viewport = new Rect(0, 0, 5, 5);
            db.ViewportUnits = BrushMappingMode.Absolute;
            db.Stretch = Stretch.None;

            DrawingGroup dg = new DrawingGroup();
            //方框
            dg.Children.Add(new GeometryDrawing(new BrushConverter().ConvertFromString("#2C3D5A") as Brush, null, new RectangleGeometry(new Rect(0, 0, 10, 10))));
            //线
            dg.Children.Add(new GeometryDrawing(null, new Pen(new BrushConverter().ConvertFromString("#35496A") as Brush, 1), new LineGeometry(new Point(0, 0), new Point(10, 10))));
            dg.Children.Add(new GeometryDrawing(null, new Pen(new BrushConverter().ConvertFromString("#293955") as Brush, 1), new LineGeometry(new Point(1, 0), new Point(10, 9))));

            db.Drawing = dg;
            return db;
        }

        #endregion
    



    }
}
