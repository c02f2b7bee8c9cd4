/*
 * Sets up the designer's main window and carries the user's open documents from one session to the
 * next. The constructor builds the menu, toolbar, status bar and dock control, then reopens the
 * modules recorded in the user's option config. It also wires the menu and function keys and adds
 * an edition tag to the title. On closing, each open module designer and variable editor is
 * recorded back into that config in the same "--" joined form. The user is then asked about
 * unsaved changes, and the documents are saved as chosen, closed and their flows checked in. On
 * loading, an expiry notice is shown for SoftType 2.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Win32;
using AvalonDock;
using CIRPub;
using CIRData;
using CIRComm;
using CIRResources;
using WELVEMEX;

namespace Designer
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : CIRWindow
    {
        #region 成员变量
        private AvalonDockCtl mAvalonDockCtl;   //存放所有浮动窗口变量
        private UserControlNodePlate mNodePlate;//节点图板

        private AllMenu mAllMenu;                             // 菜单
        private DesignerToolBarContainer mDesignerToolBarContainer;      //工具栏
        private CIRStatusBar mStatusBar;                      // 状态栏
        #endregion

        #region 成员属性
        public AllMenu MAllMenu { get { return this.mAllMenu; } }
        public DesignerToolBarContainer MDesignerToolBarContainer { get { return this.mDesignerToolBarContainer; } }
        public CIRStatusBar MStatusBar { get { return this.mStatusBar; } }

        public AvalonDockCtl MAvalonDockCtl
        {
            get { return mAvalonDockCtl; }
            set { mAvalonDockCtl = value; }
        }

        /// <summary>
        /// 节点图板。
        /// </summary>
        public UserControlNodePlate NodePlate { get { return this.mNodePlate; } }

        /// <summary>
        /// Write-only. True gives the toolbar row a fixed 31-pixel height, and false collapses it
        /// to zero, hiding the toolbar without removing it.
        /// </summary>
        public bool IsShowToolBar
        {
            set
            {
                if (value == true)
                {
                    this.mToolBarRow.Height = new GridLength(31);
                }
                else
                {
                    this.mToolBarRow.Height = new GridLength(0);
                }
            }
        }

        /// <summary>
        /// Same pattern for the status bar row, with 25 pixels when shown.
        /// </summary>
        public bool IsShowStatusBar
        {
            set
            {
                if (value == true)
                {
                    this.mStatusBarRow.Height = new GridLength(25);
                }
                else
                {
                    this.mStatusBarRow.Height = new GridLength(0);
                }
            }
        }
        #endregion

        #region 成员方法
        private void DefaultOpenModul()
        {
            // Entries saved by MainWindow_Closing for the logged-in user; a null or empty list
            // skips restoring.
            List<CIROprationInfo> mylist = CIRConfig.GetOptionConfig(Global.LoginUser);
            int count = 0;
            if (mylist != null && mylist.Count > 0)
            {
                foreach (CIROprationInfo info in mylist)
                {
                    // Entries flagged as variables are skipped here; only module designers are
                    // reopened.
                    if (!info.IsVariable)
                    {
                        // ModuleUrl holds the application, flow and module names joined by "--",
                        // as written on close. So "A--F--M" splits into A, F and M, and the entry
                        // needs all three parts.
                        string[] urlArr = info.ModuleUrl.Split(new string[] { "--" }, StringSplitOptions.RemoveEmptyEntries);
                        CData_Modul module = Global.CIRData.GetDataObject_Modul(urlArr[0], urlArr[1], urlArr[2]);
                        // Modules that no longer resolve are passed over without an error.
                        if (module != null)
                        {
                            ++count;
                            DocumentContentModulDesigner doc = Global.MainForm.MAvalonDockCtl.CreateDocumentContentModulDesigner(module);
                            doc.ModulDesigner.IsShowView = info.IsShowView;
                            // The document that was selected at close is selected again, and the
                            // resource tree is moved to its module.
                            if (info.IsSelected)
                            {
                                Global.MainForm.DocumentHost.SelectedItem = doc;
                                Global.MainForm.MAvalonDockCtl.MDockableContentResourceTree.MUserControlResourceTree.ToCurrentModule(module, null);
                            }
                        }
                    }
                }
            }
            else
            {
                // Reached only when there is no saved entry, so count is still 0 here and the
                // relation view command runs.
                if (this.MAvalonDockCtl.MDockableContentResourceTree.SelectData is CData_Modul || count == 0)
                {
                    Commands.CMDShowModulJobRelation.Run();
                }
            }
        }
        /// <summary>
        /// 程序窗口加载完毕事件，用于显示注册信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Applies only when SoftType is 2. Between 1 and 29 days left shows the count; for
            // example, 12 gives a notice of 12 days. Zero or fewer shows the expired notice, and
            // 30 or more shows nothing.
            if (Global.YsDays < 30 && Global.YsDays > 0 && Global.SoftType == 2)
            {
                CIRMessageBox.ShowAlert(string.Format("软件即将过期,剩余天数为{0}天", Global.YsDays));
            }
            else if (Global.YsDays <= 0 && Global.SoftType == 2)
            {
                CIRMessageBox.ShowAlert("软件已过期,请尽快注册");
            }
        }
        /// <summary>
        /// 程序窗口关闭事件，用于询问退出操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The items are copied into a snapshot first, so the loops below work on a fixed list
            // whatever the later commands do to the host.
            var coll = Global.MainForm.DocumentHost.Items;
            List<object> list = new List<object>();
            for (int i = 0; i < coll.Count; i++)
            {
                list.Add(coll[i]);
            }
            bool isChanged = false;
            string str = String.Empty;
            List<CIROprationInfo> mylist = new List<CIROprationInfo>();
            for (int i = 0; i < list.Count; ++i)
            {
                if (list[i] is DocumentContentModulDesigner)
                {
                    DocumentContentModulDesigner doc = list[i] as DocumentContentModulDesigner;
                    CIROprationInfo one = new CIROprationInfo();
                    one.IsVariable = false;
                    // Stored as app--flow--module, the form DefaultOpenModul splits when the
                    // window opens next.
                    one.ModuleUrl = doc.MDataModul.AppName + "--" + doc.MDataModul.FlowName + "--" + doc.MDataModul.ModulName;
                    one.IsShowView = doc.ModulDesigner.IsShowView;
                    one.IsSelected = doc == Global.MainForm.DocumentHost.SelectedItem;
                    mylist.Add(one);
                    // The editor text is written into the module before IsXMLChanged is checked,
                    // so edits not yet saved are counted.
                    doc.MDataModul.XMLString = doc.ModulDesigner.XMLEditor.MEditor.Text;
                    if (doc.MDataModul.IsXMLChanged)
                    {
                        // The header line is set by the first changed document only. Each changed
                        // document then adds one line, so the text lists them all.
                        if (isChanged == false)
                        {
                            isChanged = true;
                            str = "存在以下信息未保存, 是否保存退出？\r\n";
                        }
                        str += "        模块信息：" + doc.MDataModul.AppName + "->" + doc.MDataModul.FlowName + "->" + doc.MDataModul.ModulName + "\r\n";
                    }
                }
                else if (list[i] is DocumentContentEditVariable)
                {
                    DocumentContentEditVariable doc = list[i] as DocumentContentEditVariable;
                    CIROprationInfo one = new CIROprationInfo();
                    one.IsVariable = true;
                    one.ModuleUrl = doc.MDataFlow.AppName + "--" + doc.MDataFlow.FlowName;
                    one.IsSelected = doc == Global.MainForm.DocumentHost.SelectedItem;
                    mylist.Add(one);
                    if (doc.EditVariable.IsChanged)
                    {
                        if (isChanged == false)
                        {
                            isChanged = true;
                            str = "存在以下信息未保存：\r\n";
                        }
                        str += "        变量信息：" + doc.MDataFlow.AppName + "->" + doc.MDataFlow.FlowName + "\r\n";
                    }
                }
            }

            // With nothing unsaved, a plain confirm is shown; any answer but Yes keeps the window
            // open.
            if (isChanged == false)
            {
                MessageBoxResult result = CIRMessageBox.ShowConfirm("确定要退出系统吗？");
                if (result != MessageBoxResult.Yes)
                {
                    e.Cancel = true;
                }
                else
                {
                    Commands.CMDCloseAllDocument.Run();
                    Commands.CMDAllFlowCheckIn.Run();
                }
            }
            else
            {
                MessageBoxResult result = CIRMessageBox.ShowQuestion(str);
                // Cancel keeps the window open, No discards changes before closing, and any other
                // answer saves everything first.
                if (result == MessageBoxResult.Cancel)
                {
                    e.Cancel = true;
                }
                else if (result == MessageBoxResult.No)
                {
                    for (int i = 0; i < list.Count; ++i)
                    {
                        if (list[i] is DocumentContentModulDesigner)
                        {
                            DocumentContentModulDesigner doc = list[i] as DocumentContentModulDesigner;
                            doc.MDataModul.IsSave = false;
                            // The close handler copies the editor text back into the module, so
                            // the editor gets the reverted text too, or it would ask again.
                            doc.ModulDesigner.XMLEditor.MEditor.Text = doc.MDataModul.XMLString;
                        }
                        else if (list[i] is DocumentContentEditVariable)
                        {
                            DocumentContentEditVariable doc = list[i] as DocumentContentEditVariable;
                            doc.EditVariable.IsSave = false;
                        }
                    }
                    // Every path that lets the window close runs the close-all command and then
                    // checks in all flows, in that order.
                    Commands.CMDCloseAllDocument.Run();
                    Commands.CMDAllFlowCheckIn.Run();
                }
                else
                {
                    Commands.CMDSaveAllDocument.Run();
                    Commands.CMDCloseAllDocument.Run();
                    Commands.CMDAllFlowCheckIn.Run();
                }
            }
            // Runs on every path, including a cancelled close, so the open-document list is saved
            // each time closing is requested.
            CIRConfig.CreateOptionConfig(Global.LoginUser, mylist);
        }
        /// <summary>
        /// 显示注册使用单位信息，并添加菜单
        /// </summary>
        private void ShowRegUserInfo()
        {
            // Only SoftType 2 shows the user name from the mRecvInfo8030 reply in the header; the
            // menu is added in every case.
            if (Global.SoftType == 2)
            {
                this.Header = "使用单位：" + CommInfo.mRecvInfo8030.username;
            }
            contentPanel.Children.Add(mAllMenu);
        }
        #endregion
        /// <summary>
        /// 生成菜单和视图，并根据登录方式设置窗口标题。
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();
            Global.InitCore(this);
            this.mAllMenu = new AllMenu();
            this.mNodePlate = new WELVEMEX.UserControlNodePlate();
            this.mDesignerToolBarContainer = new DesignerToolBarContainer();
            this.mStatusBar = new CIRStatusBar();
            // The communication layer is given the same status bar instance the window shows.
            SocketComm.MCIRStatusBar = mStatusBar;
            this.mAvalonDockCtl = new AvalonDockCtl(this.dockManager);
            // ShowRegUserInfo adds the menu, so the menu, toolbar and status bar enter
            // contentPanel in that order.
            ShowRegUserInfo();
            this.contentPanel.Children.Add(this.mDesignerToolBarContainer);
            this.mStatusBar.SetValue(Grid.RowProperty, 5);
            this.contentPanel.Children.Add(this.mStatusBar);

            // Starting from Black keeps its full alpha, so only R, G and B change, giving an
            // opaque 41, 57, 85 background.
            var color = System.Windows.Media.Colors.Black;
            color.R = 41;
            color.G = 57;
            color.B = 85;
            this.Background = new System.Windows.Media.SolidColorBrush(color);

            // Called after the dock control exists, since restoring modules opens documents
            // through it.
            DefaultOpenModul();

            this.Closing += new System.ComponentModel.CancelEventHandler(MainWindow_Closing);
            this.Loaded += new RoutedEventHandler(MainWindow_Loaded);
            // Each Alt shortcut opens the matching top-level menu: F file, L flow, E edit, V view,
            // W windows, H help.
            MainWindowCommandBinding.ALT_F.Executed += new ExecutedRoutedEventHandler((sender, e) =>
            {
                this.mAllMenu.OpenSubMenu(this.mAllMenu.MFileMenu);
            });

            MainWindowCommandBinding.ALT_L.Executed += new ExecutedRoutedEventHandler((sender, e) =>
            {
                this.mAllMenu.OpenSubMenu(this.mAllMenu.MFlowMenu);
            });

            MainWindowCommandBinding.ALT_E.Executed += new ExecutedRoutedEventHandler((sender, e) =>
            {
                this.mAllMenu.OpenSubMenu(this.mAllMenu.MEditMenu);
            });

            MainWindowCommandBinding.ALT_V.Executed += new ExecutedRoutedEventHandler((sender, e) =>
            {
                this.mAllMenu.OpenSubMenu(this.mAllMenu.MViewMenu);
            });

            MainWindowCommandBinding.ALT_W.Executed += new ExecutedRoutedEventHandler((sender, e) =>
            {
                this.mAllMenu.OpenSubMenu(this.mAllMenu.MWindowsMenu);
            });

            MainWindowCommandBinding.ALT_H.Executed += new ExecutedRoutedEventHandler((sender, e) =>
            {
                this.mAllMenu.OpenSubMenu(this.mAllMenu.MHelpMenu);
            });

            // F3 repeats the text editor search, and F1 opens the help.
            MainWindowCommandBinding.F3.Executed += new ExecutedRoutedEventHandler((sender, e) =>
            {
                Commands.CMDTextEditorFindNext.Run();
            });

            MainWindowCommandBinding.F1.Executed += new ExecutedRoutedEventHandler((sender, e) =>
            {
                Commands.CMDShowUseHelpCommand.Run();
            });

            // Local logins get the local tag. Server logins are tagged by SoftType: 1 ordinary; 2
            // enterprise, or enterprise-expired when YsDays is below 1; any other value the
            // learning edition.
            if (Global.LoginType == ELoginType.Local)
            {
                this.Title += "【本地登录】";
            }
            else if(Global.LoginType==ELoginType.Server)
            {
                if(Global.SoftType == 1)
                {
                    this.Title += "【普通版】";
                }
                else if(Global.SoftType==2)
                {
                    if (Global.YsDays < 1)
                    {
                        this.Title += "【企业版 已过期】";
                    }
                    else
                    {
                        this.Title += "【企业版】";
                    }
                }
                else
                {
                    this.Title += "【学习版】";
                }

            }
        }
    }
}
