/*
 * Builds the shared frame for a job-monitoring page: a toolbar row, a middle row for the page's
 * own view, and a bottom statistics panel, all inside one Grid. The scope is set through AppName,
 * FlowName, ModulName, MoniTitle and, for job pages, MoniJobStateList. Each scope setter ends in
 * Refresh. Refresh filters every job from CIRData into mJobList, writes six per-state counts and a
 * total into the statistics panel, and then rebuilds the title through SetTitle, which raises
 * TitleChanged. Refresh depends on mCIRData and the statistics panel, and both are assigned only
 * in the two-argument constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using CIRData;
using WELVEMEX;
using CIRResources;
using CIRPub;
using System.Windows.Controls.Primitives;

namespace WPF.MDI
{
    public class MoniWindowBase : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// 标题
        /// </summary>
        protected string mTitle = string.Empty;

        /// <summary>
        /// 当前监控工程名称
        /// </summary>
        protected string mAppName = string.Empty;

        /// <summary>
        /// 当前监控流程名称
        /// </summary>
        protected string mFlowName = string.Empty;

        /// <summary>
        /// 当前监控模块名称
        /// </summary>
        protected string mModulName = string.Empty;

        /// <summary>
        /// 当前监控标签
        /// </summary>
        protected string mMoniTitle = string.Empty;
        
        /// <summary>
        /// 当前监控任务列表
        /// </summary>
        protected List<CData_Job> mJobList = new List<CData_Job>();
        /// <summary>
        /// 获取当前统计面板选中状态对应的任务运行状态
        /// </summary>
        /// <param name="mEMoniJobStateType"></param>
        /// <returns></returns>
        public static List<EJobRunState> GetEJobRunStateList(EMoniJobStateType mEMoniJobStateType)
        {
            // A new list is built on every call, so callers can append to or keep the result
            // without touching any shared list.
            List<EJobRunState> mEJobRunStateList = new List<EJobRunState>();
            MoniStateConvert.ConvertMoniStateToJobStateList(mEMoniJobStateType, mEJobRunStateList);
            return mEJobRunStateList;
        }
        /// <summary>
        /// Holds the state categories a MoniJob page shows. The constructor preloads all six
        /// categories, and the setter keeps the caller's list reference as given.
        /// </summary>
        private List<EMoniJobStateType> mMoniJobStateList;

        private CIRData.CIRData mCIRData;
        private EMoniWindowsType mPageType;

        private void SetTitle()
        {
            string strTitle = "";
            // Each case writes a breadcrumb-style text. An empty name shows as an "all"
            // placeholder, and an empty AppName gives a leading space. Example: MoniModul with
            // AppName "A" and an empty FlowName gives "【模块监控】A->所有流程". A PageType that no case
            // matches leaves the title empty.
            switch (PageType)
            {
                case EMoniWindowsType.MoniApp:
                    strTitle = "【工程监控】";
                    break;
                case EMoniWindowsType.MoniFlow:
                    strTitle = "【流程监控】" + AppName;
                    break;
                case EMoniWindowsType.MoniModul:
                    strTitle = String.Format("【模块监控】{0}{1}",
                        string.IsNullOrEmpty(AppName) ? " 所有工程" : AppName,
                        string.IsNullOrEmpty(FlowName) ? "->所有流程" : "->" + FlowName);
                    break;
                case EMoniWindowsType.MoniTitle:
                    strTitle = String.Format("【标签监控】{0}{1}",
                        string.IsNullOrEmpty(AppName) ? " 所有工程" : AppName,
                        string.IsNullOrEmpty(FlowName) ? "->所有流程" : "->" + FlowName);
                    break;
                case EMoniWindowsType.MoniJob:
                    // On job pages a non-empty MoniTitle takes priority over ModulName. When both
                    // are empty, only the project and flow parts are shown.
                    if (!string.IsNullOrEmpty(MoniTitle))
                        strTitle = String.Format("【任务监控】{0}{1}{2}",
                            string.IsNullOrEmpty(AppName) ? " 所有工程" : AppName,
                            string.IsNullOrEmpty(FlowName) ? "->所有流程" : "->" + FlowName,
                            string.IsNullOrEmpty(MoniTitle) ? "->所有标签" : "->" + MoniTitle);
                    else if(!string.IsNullOrEmpty(ModulName))
                        strTitle = String.Format("【任务监控】{0}{1}{2}",
                            string.IsNullOrEmpty(AppName) ? " 所有工程" : AppName,
                            string.IsNullOrEmpty(FlowName) ? "->所有流程" : "->" + FlowName,
                            string.IsNullOrEmpty(ModulName) ? "->所有模块" : "->" + ModulName);
                    else
                        strTitle = String.Format("【任务监控】{0}{1}",
                            string.IsNullOrEmpty(AppName) ? " 所有工程" : AppName,
                            string.IsNullOrEmpty(FlowName) ? "->所有流程" : "->" + FlowName);
                    break;
                case EMoniWindowsType.MoniGraph:
                    // ModulName is appended without an emptiness check, so an empty module name
                    // ends the title with "->".
                    strTitle = String.Format("【图形监控】{0}{1}{2}",
                        string.IsNullOrEmpty(AppName) ? " 所有工程" : AppName,
                        string.IsNullOrEmpty(FlowName) ? "->所有流程" : "->" + FlowName,
                        "->" + ModulName);
                    break;
            }

            // TitleChanged fires only when the text actually differs, so a Refresh that changes
            // nothing raises no event.
            if (strTitle != mTitle)
            {
                mTitle = strTitle;
                if (TitleChanged != null)
                    TitleChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Raised by SetTitle after mTitle is updated, so handlers read the new text through Title.
        /// </summary>
        public event EventHandler TitleChanged;
        public string Title
        {
            get
            {
                return mTitle;
            }
        }

        #region IsShowTotalPanel
        /// <summary>
        /// These flags mirror the heights of the toolbar row and the statistics row; the setters
        /// below keep them in step.
        /// </summary>
        private bool mIsShowTotalPanel = true;
        private bool mIsShowToolBar = true;
        /// <summary>
        /// The setters resize these row objects in place. This works because the constructor adds
        /// these same instances to grid.RowDefinitions.
        /// </summary>
        private RowDefinition mRowToolBar = new RowDefinition();
        private RowDefinition mRowTotalPanel = new RowDefinition();
        /// <summary>
        /// Occupies the right-hand toolbar column. It is protected so page-specific code can add
        /// its own buttons there.
        /// </summary>
        protected CIRToolBar MToolBar = new CIRToolBar();
        private CIRToolBar mPubToolBar = new CIRToolBar(){BackGroundColor = PubBase.base_CIRToolBarContainerColor()};
        #endregion

        private CIRExpanderButton mExpanderButton = new CIRExpanderButton()
        {
            VerticalAlignment = VerticalAlignment.Top,
            HorizontalAlignment = HorizontalAlignment.Right,
            Margin = new Thickness(0, 5, 10, 0)
        };

        #region Refresh
        /// <summary>
        /// Rebuilds mJobList from scratch on each call. An empty scope name means no filter on that
        /// level, and only entries whose NodeAttr is jnaJobNode are kept.
        /// </summary>
        public virtual void Refresh()
        {
            mJobList.Clear();
            // Only MoniJob pages also filter by run state. Other page types ignore
            // MoniJobStateList entirely.
            if (this.PageType != EMoniWindowsType.MoniJob)
            {
                //所有工程，工程，流程,模块，标签数据
                List<CIRData.CData_Job> alljobs = mCIRData.GetAllCData_Job();
                mJobList=
                    alljobs.Where(c => (string.IsNullOrEmpty(AppName) || c.AppName == AppName))
                        .Where(c => string.IsNullOrEmpty(FlowName) || c.FlowName == FlowName)
                        .Where(c => string.IsNullOrEmpty(ModulName) || c.ModulName == ModulName)
                        .Where(c => string.IsNullOrEmpty(MoniTitle) || c.MoniTitle.value == MoniTitle)
                        .Where(c=>c.NodeAttr==EJobNodeAttr.jnaJobNode).ToList();

            }
            else
            {//任务运行状态数据
                List<EJobRunState> mJobRunStateList = new List<EJobRunState>();
                // Expands each selected category into its run states. A state shared by two
                // categories is added twice, which does not change the Exists test below.
                MoniJobStateList.ForEach(c => mJobRunStateList.AddRange(MoniWindowBase.GetEJobRunStateList(c)));

                //所有工程，工程，流程,模块，标签数据
                List<CIRData.CData_Job> alljobs = mCIRData.GetAllCData_Job();
                mJobList=
                    alljobs.Where(c => (string.IsNullOrEmpty(AppName) || c.AppName == AppName))
                        .Where(c => string.IsNullOrEmpty(FlowName) || c.FlowName == FlowName)
                        .Where(c => string.IsNullOrEmpty(ModulName) || c.ModulName == ModulName)
                        .Where(c => string.IsNullOrEmpty(MoniTitle) || c.MoniTitle.value == MoniTitle)
                        .Where(c => mJobRunStateList.Exists(s => s == c.RunState))
                        .Where(c=>c.NodeAttr==EJobNodeAttr.jnaJobNode).ToList();
            }

            //统计面板显示数据更新
            int allCount = 0;
            int iTmp = 0;
            // Counts are taken over the already filtered mJobList, so on a MoniJob page only the
            // selected states can contribute. The lambda rebuilds the state list for every job it
            // tests.
            iTmp = mJobList.Where(c => MoniWindowBase.GetEJobRunStateList(EMoniJobStateType.Norun).Exists(s => s == c.RunState)).Count();
            allCount += iTmp;
            mUserControlMoniTotalPanel.hyperlinkNorun.Text = iTmp.ToString();

            iTmp = mJobList.Where(c => MoniWindowBase.GetEJobRunStateList(EMoniJobStateType.Running).Exists(s => s == c.RunState)).Count();
            allCount += iTmp;
            mUserControlMoniTotalPanel.hyperlinkRunning.Text = iTmp.ToString();

            iTmp = mJobList.Where(c => MoniWindowBase.GetEJobRunStateList(EMoniJobStateType.Error).Exists(s => s == c.RunState)).Count();
            allCount += iTmp;
            mUserControlMoniTotalPanel.hyperlinkError.Text = iTmp.ToString();

            iTmp = mJobList.Where(c => MoniWindowBase.GetEJobRunStateList(EMoniJobStateType.Fail).Exists(s => s == c.RunState)).Count();
            allCount += iTmp;
            mUserControlMoniTotalPanel.hyperlinkFail.Text = iTmp.ToString();
            
            iTmp = mJobList.Where(c => MoniWindowBase.GetEJobRunStateList(EMoniJobStateType.Success).Exists(s => s == c.RunState)).Count();
            allCount += iTmp;
            mUserControlMoniTotalPanel.hyperlinkSuccess.Text = iTmp.ToString();

            iTmp = mJobList.Where(c => MoniWindowBase.GetEJobRunStateList(EMoniJobStateType.Other).Exists(s => s == c.RunState)).Count();
            allCount += iTmp;
            mUserControlMoniTotalPanel.hyperlinkOther.Text = iTmp.ToString();

            // The total is the sum of the six category counts, not mJobList.Count. The two agree
            // only when each job's state falls into exactly one category.
            mUserControlMoniTotalPanel.hyperlinkTotal.Text = allCount.ToString();

            // The title is rebuilt last, so it reflects the names in effect for this refresh.
            SetTitle();
        }
        #endregion

        #region MoniPanelbutton
        /// <summary>
        /// 当前监控页面类型
        /// </summary>
        public EMoniWindowsType PageType
        {
            // Setting PageType neither refreshes nor retitles; the new type is used at the next
            // Refresh.
            get
            {
                return mPageType;
            }
            set
            {
                mPageType = value;
            }
        }

        public virtual object SelectItem
        {
            get;
            set;
        }
        /// <summary>
        /// 当前统计面板选中状态
        /// </summary>
        public EMoniJobStateType TotalPanelSelectedState
        {
            get
            {
                // Read straight from the statistics panel, so it is valid only after the
                // two-argument constructor has created that panel.
                return mUserControlMoniTotalPanel.CurrPanelSelectedState;
            }
        }

        /// <summary>
        /// 监控工程名称
        /// </summary>
        public virtual string AppName
        {
            set
            {
                // An empty or null value always passes this test, so clearing an already empty
                // name still resets the levels below it. Null is stored as an empty string.
                if (string.IsNullOrEmpty(value) || mAppName != value)
                {
                    mAppName = value;
                    if (mAppName == null)
                        mAppName = string.Empty;
                    // Going through the FlowName setter rather than the field clears flow, module
                    // and label, and also triggers the Refresh. This happens because the empty
                    // value always passes that setter's test.
                    FlowName = string.Empty;
                }
            }
            get
            {
                return mAppName;
            }
        }
        /// <summary>
        /// 监控流程名称
        /// </summary>
        public virtual string FlowName
        {
            set
            {
                // A change of flow resets module and label scope, then refreshes once.
                if (string.IsNullOrEmpty(value) || mFlowName != value)
                {
                    mFlowName = value;
                    if (mFlowName == null)
                        mFlowName = string.Empty;
                    // The fields are written directly so this setter runs a single Refresh instead
                    // of one per cleared name.
                    mMoniTitle = string.Empty;
                    mModulName = string.Empty;
                    Refresh();
                }
            }
            get
            {
                return mFlowName;
            }
        }
        /// <summary>
        /// 监控模块名称
        /// </summary>
        public virtual string ModulName
        {
            set
            {
                // Any value that passes is stored, with null turned into an empty string, and
                // Refresh runs immediately.
                if (string.IsNullOrEmpty(value) || mFlowName != value)
                {
                    mModulName = value;
                    if (mModulName == null)
                        mModulName = string.Empty;
                    Refresh();
                }
            }
            get
            {
                return mModulName;
            }
        }
        /// <summary>
        /// 监控标签
        /// </summary>
        public virtual string MoniTitle
        {
            set
            {
                // Stores the label with null turned into an empty string, then refreshes. Refresh
                // compares it with each job's MoniTitle.value.
                if (string.IsNullOrEmpty(value) || mFlowName != value)
                {
                    mMoniTitle = value;
                    if (mMoniTitle == null)
                        mMoniTitle = string.Empty;
                    Refresh();
                }
            }
            get
            {
                return mMoniTitle;
            }
        }
        /// <summary>
        /// 监控任务运行状态列表
        /// </summary>
        public virtual List<EMoniJobStateType> MoniJobStateList
        {
            set
            {
                // A null list is ignored and the previous selection stays in force. Any other list
                // replaces the selection and triggers Refresh.
                if (value == null)
                    return;
                mMoniJobStateList = value;
                Refresh();
            }
            get
            {
                return mMoniJobStateList;
            }
        }

        /// <summary>
        /// 统计面板状态改变时发生
        /// </summary>
        public virtual void OnTotalPanelClick()
        {
        }

        /// <summary>
        /// 监控显示界面
        /// </summary>
        public UIElement MoniPage
        {
            set
            {
                // Each assignment adds another child to the middle star-sized row; nothing already
                // in that row is removed.
                value.SetValue(Grid.RowProperty, 1);
                grid.Children.Add(value);
            }
        }
        /// <summary>
        /// 监控工具栏
        /// </summary>
        public UIElement ToolBar
        {
            set
            {
                // Adds to row 0, the same cell as the built-in toolbar grid and expander button.
                value.SetValue(Grid.RowProperty, 0);
                grid.Children.Add(value);
            }
        }

        public bool IsShowToolBar
        {
            get
            {
                return mIsShowToolBar;
            }
            set
            {
                mIsShowToolBar = value;
                if (mIsShowToolBar)
                {
                    // Heights are fixed: 30 for the toolbar row and 0 to collapse it.
                    mRowToolBar.Height = new GridLength(30);
                }
                else
                {
                    mRowToolBar.Height = new GridLength(0);
                }
            }
        }
        public bool IsShowTotalPanel
        {
            get
            {
                return mIsShowTotalPanel;
            }
            set
            {
                mIsShowTotalPanel = value;
                // Keeps the hide button's selected look in step with the panel. Because of this
                // the setter needs mBtnHideTotalPanel to exist, so InitPubToolBar must run before
                // it.
                mBtnHideTotalPanel.IsSelect = value;
                if (mIsShowTotalPanel)
                {
                    // The statistics row is 80 high when shown; 0 collapses it and leaves its
                    // child in the tree.
                    mRowTotalPanel.Height = new GridLength(80);
                }
                else
                {
                    mRowTotalPanel.Height = new GridLength(0);
                }
            }
        }
        public bool IsShowExpanderButton
        {
            set
            {
                // Collapsed removes the button from layout rather than just hiding it.
                if (!value)
                {
                    mExpanderButton.Visibility = Visibility.Collapsed;
                }
                else
                {
                    mExpanderButton.Visibility = Visibility.Visible;
                }
            }
        }

        #endregion

        private void mUserControlMoniTotalPanel_Click(object sender, EventArgs e)
        {
            OnTotalPanelClick();
        }

        #region MToolbarButton
        /// <summary>
        /// 监控菜单按钮
        /// </summary>
        public CIRExpanderButton MExpanderButton
        {
            get
            {
                return mExpanderButton;
            }
        }
        /// <summary>
        /// 首页
        /// </summary>
        public MenuButton MBtnHomePage
        {
            get
            {
                return mBtnHomePage;
            }
        }
        /// <summary>
        /// The command-button fields stay null until InitPubToolBar runs from the two-argument
        /// constructor.
        /// </summary>
        private MenuButton mBtnHomePage = null;

        /// <summary>
        /// 上一页
        /// </summary>
        public UserContrlToolButton MBtnForwardPage
        {
            get
            {
                return mBtnForwardPage;
            }
        }
        private UserContrlToolButton mBtnForwardPage = null;

        /// <summary>
        /// 下一页
        /// </summary>
        public UserContrlToolButton MBtnBackPage
        {
            get
            {
                return mBtnBackPage;
            }
        }
        private UserContrlToolButton mBtnBackPage = null;

        /// <summary>
        /// 自动监控
        /// </summary>
        public UserContrlToolButton MBtnAutoMoni
        {
            get
            {
                return mBtnAutoMoni;
            }
        }
        private UserContrlToolButton mBtnAutoMoni = null;

        /// <summary>
        /// 监控刷新
        /// </summary>
        public UserContrlToolButton MBtnMoniRefresh
        {
            get
            {
                return mBtnMoniRefresh;
            }
        }
        private UserContrlToolButton mBtnMoniRefresh = null;

        /// <summary>
        /// 隐藏统计面板
        /// </summary>
        public UserContrlToolButton MBtnHideTotalPanel
        {
            get
            {
                return mBtnHideTotalPanel;
            }
        }
        private UserContrlToolButton mBtnHideTotalPanel = null;

        /// <summary>
        /// Fills the left, fixed-width toolbar column with the navigation, monitoring and panel
        /// buttons. The returned buttons are exposed through the read-only properties above.
        /// </summary>
        private void InitPubToolBar()
        {
            mPubToolBar.SetValue(Grid.ColumnProperty, 0);
            toolbarGrid.Children.Add(mPubToolBar);
            {
                mBtnHomePage = new MenuButton();
                Image img = new Image();
                mBtnHomePage.MECommonICON = ECommonICON.BMMdiFirstPage;
                mBtnHomePage.ImageButtonTootip = "首页";
                mBtnHomePage.MenuButtonTootip = "历史页面列表";
                mPubToolBar.AddChild(mBtnHomePage);

                mBtnForwardPage = mPubToolBar.AddCMDButton(null, ECommonICON.BMMdiGoForward, "前进");
                mBtnBackPage = mPubToolBar.AddCMDButton(null, ECommonICON.BMMdiGoBack, "后退");
                mPubToolBar.AddChild(new UserControlSeparator());
                mBtnAutoMoni = mPubToolBar.AddCMDSelectButton(null, ECommonICON.AutoMoni, "关闭自动监控", "启动自动监控");
                // HasSelect is set before IsSelect so the button starts in its selected state.
                mBtnAutoMoni.HasSelect = true;
                mBtnAutoMoni.IsSelect = true;
                mBtnMoniRefresh = mPubToolBar.AddCMDButton(null, ECommonICON.Refresh, "监控刷新");
                mPubToolBar.AddChild(new UserControlSeparator());
                // The two texts are the button's alternate labels. The button starts selected,
                // matching IsShowTotalPanel's initial true.
                mBtnHideTotalPanel = mPubToolBar.AddCMDSelectButton(null, ECommonICON.HideTotalPanel, "隐藏统计面板", "显示统计面板");
                mBtnHideTotalPanel.HasSelect = true;
                mBtnHideTotalPanel.IsSelect = true;
                // Replaces the background set in the field initializer with the container colour
                // passed through base_ChangeColor with 0.8.
                mPubToolBar.BackGroundColor = PubBase.base_ChangeColor(PubBase.base_CIRToolBarContainerColor(), 0.8);
            }
            // Only this button gets a handler here. The other buttons are exposed for derived
            // pages to wire up.
            mBtnHideTotalPanel.Click += new EventHandler(mBtnHideTotalPanel_Click);
        }
        /// <summary>
        /// Places MToolBar in the stretching second column and puts a 5-unit blank at its start.
        /// </summary>
        private void InitToolBar()
        {
            MToolBar.SetValue(Grid.ColumnProperty, 1);
            toolbarGrid.Children.Add(MToolBar);
            {
                TextBlock txt = new TextBlock();
                txt.Text = "本页面特色按钮：";
                txt.VerticalAlignment = VerticalAlignment.Center;
                txt.TextTrimming = TextTrimming.CharacterEllipsis;
                txt.TextWrapping = TextWrapping.NoWrap;
                txt.TextAlignment = TextAlignment.Left;
                txt.Width = 100;
                MToolBar.AddBlank(5);
            }
        }
        private void mBtnHideTotalPanel_Click(object sender, EventArgs e)
        {
            // Toggling through the property also flips the button's IsSelect and resizes row 2.
            IsShowTotalPanel = !IsShowTotalPanel;
        }

        #endregion

        #region UI
        private Grid grid;
        private Grid toolbarGrid;
        private UserControlMoniTotalPanel mUserControlMoniTotalPanel;

        /// <summary>
        /// Layout order matters: grid rows are added toolbar, page and statistics, giving indices
        /// 0, 1 and 2. The buttons are created before IsShowTotalPanel touches mBtnHideTotalPanel.
        /// No Refresh runs here, so the title and counts stay empty until a scope setter or Refresh
        /// is called.
        /// </summary>
        public MoniWindowBase(EMoniWindowsType type, CIRData.CIRData cirdata)
        {
            mCIRData = cirdata;
            PageType = type;

            // Default selection covers all six categories, so a new MoniJob page shows jobs in any
            // mapped state.
            mMoniJobStateList = new List<EMoniJobStateType>();
            mMoniJobStateList.Add(EMoniJobStateType.Error);
            mMoniJobStateList.Add(EMoniJobStateType.Fail);
            mMoniJobStateList.Add(EMoniJobStateType.Norun);
            mMoniJobStateList.Add(EMoniJobStateType.Other);
            mMoniJobStateList.Add(EMoniJobStateType.Running);
            mMoniJobStateList.Add(EMoniJobStateType.Success);

            grid = new Grid();
            Content = grid;
            grid.RowDefinitions.Add(mRowToolBar);
            {
                toolbarGrid = new Grid();
                toolbarGrid.SetValue(Grid.RowProperty, 0);
                grid.Children.Add(toolbarGrid);
                {
                    // The left column is fixed at 200 for the shared toolbar; the right column
                    // takes the remaining width.
                    toolbarGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(200) });
                    toolbarGrid.ColumnDefinitions.Add(new ColumnDefinition());

                    InitPubToolBar();
                    InitToolBar();
                    IsShowToolBar = true;
                }
            }
            mExpanderButton.SetValue(Grid.RowProperty, 0);
            grid.Children.Add(mExpanderButton);
            // The expander button sits in row 0 at the top right and starts collapsed until a page
            // turns it on.
            IsShowExpanderButton = false;

            // The star-sized middle row is where MoniPage content goes.
            grid.RowDefinitions.Add(new RowDefinition());

            mUserControlMoniTotalPanel = new UserControlMoniTotalPanel();
            grid.RowDefinitions.Add(mRowTotalPanel);
            mUserControlMoniTotalPanel.SetValue(Grid.RowProperty, 2);
            grid.Children.Add(mUserControlMoniTotalPanel);
            // The panel's clicks are routed to the virtual OnTotalPanelClick so subclasses can
            // respond.
            mUserControlMoniTotalPanel.Click += new EventHandler(mUserControlMoniTotalPanel_Click);

            IsShowTotalPanel = true;
        }

        /// <summary>
        /// Leaves mCIRData, grid and the statistics panel unassigned, unlike the two-argument
        /// constructor.
        /// </summary>
        public MoniWindowBase()
        {
        }
        #endregion
    }

    /// <summary>
    /// Routed event data with a settable Cancel flag that handlers can set to signal that a close
    /// should not go ahead.
    /// </summary>
    public class ClosingEventArgs : System.Windows.RoutedEventArgs
    {
        public bool Cancel
        {
            get;
            set;
        }
        public ClosingEventArgs(System.Windows.RoutedEvent routedEvent)
            : base(routedEvent)
        {
        }
    }


}
