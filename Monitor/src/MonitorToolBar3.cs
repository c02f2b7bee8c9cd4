/*
 * Third main toolbar, placed in row 1, column 0 of its parent grid. It holds toggle buttons for
 * the tool bar and status bar, plus buttons for the resource view and window list. It also has
 * three MDI arrangement buttons and the help buttons, in groups split by separators. Every button
 * runs a shared command from Commands. The two toggle buttons are exposed so other code can read
 * or change their state. IsShow switches the whole bar between visible and collapsed.
 */
using CIRData;
using CIRResources;
using WELVEMEX;
using System.Windows.Controls;
using Monitor.UI;
using System.Windows;

namespace Monitor
{
    /// <summary>
    /// 工具栏3
    /// 包含：窗口列表、排序、帮助与关于
    /// </summary>
    public class MonitorToolBar3 : CIRMainToolBar
    {
        /// <summary>
        /// Starts false, but InitToolBar sets IsShow to true, so a newly built toolbar is visible.
        /// </summary>
        private bool isShow = false;

        /// <summary>
        /// Assigned only in MoniButton. It stays null until the constructor has run.
        /// </summary>
        private UserContrlToolButton mBtnToolBar = null;
        /// <summary>
        /// 获得工具栏按钮对象
        /// </summary>
        public UserContrlToolButton MBtnToolBar
        {
            get { return mBtnToolBar; }
        }
        private UserContrlToolButton mBtnStatusBar = null;
        /// <summary>
        /// 获得状态栏按钮对象
        /// </summary>
        public UserContrlToolButton MBtnStatusBar
        {
            get { return mBtnStatusBar; }
        }
        /// <summary>
        /// 获取设置工具栏是否显示
        /// </summary>
        public bool IsShow
        {
            get { return isShow; }
            set
            {
                // Collapsed removes the bar from layout, so the grid row can shrink, unlike
                // Hidden, which would keep its space.
                isShow = value;
                if (!isShow)
                {
                    this.Visibility = Visibility.Collapsed;
                }
                else
                {
                    this.Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// 初始化按钮
        /// </summary>
        private void MoniButton()
        {
            //空白区域
            base.AddBlank(3);
            //工具栏
            mBtnToolBar = base.AddCMDSelectButton(Commands.CMDShowModuleToolBar, ECommonICON.BMToolBar, "隐藏工具栏", "显示工具栏");
            // HasSelect makes the button a toggle. IsSelect starts true because the tool bar is
            // shown when the window opens.
            mBtnToolBar.HasSelect = true;
            mBtnToolBar.IsSelect = true;
            base.AddCMDButton(Commands.CMDShowModuleFlowResource, ECommonICON.BMResourceTree, "在线资源视图");
            base.AddCMDButton(Commands.CMDShowModuleWindowsList, ECommonICON.BMWindowsList, "窗口列表");
            mBtnStatusBar = base.AddCMDSelectButton(Commands.CMDShowModuleStatusBar, ECommonICON.BMStatusBar, "隐藏状态栏", "显示状态栏");
            // Same toggle setup as the tool bar button, starting selected because the status bar
            // is also shown at start.
            mBtnStatusBar.HasSelect = true;
            mBtnStatusBar.IsSelect = true;
            //分隔符
            base.AddChild(new UserControlSeparator());
            base.AddCMDButton(Commands.CMDMdiHorizontal, ECommonICON.BMMdiHorizontal, "横向排列");
            base.AddCMDButton(Commands.CMDMdiVertical, ECommonICON.BMMdiVertical, "纵向排列");
            base.AddCMDButton(Commands.CMDMdiCascade, ECommonICON.BMMdiCascade, "层叠");
            //分隔符
            base.AddChild(new UserControlSeparator());
            base.AddCMDButton(Commands.CMDShowUseHelpCommand, ECommonICON.BMUseHelp, "使用帮助");
            base.AddCMDButton(Commands.CMDShowHelpGuideCommand, ECommonICON.BMHelpGuide, "快速指南");
            base.AddCMDButton(Commands.CMDShowSysAboutCommand, ECommonICON.BMSysAbout, "关于");
        }

        private void InitToolBar()
        {
            this.Name = "MonitorToolBar3";
            // Sets the Grid attached properties directly, so a parent Grid places the bar in row
            // 1, column 0.
            base.SetValue(Grid.RowProperty, 1);
            base.SetValue(Grid.ColumnProperty, 0);

            MoniButton();

            // Goes through the property rather than the field so that Visibility is actually set.
            IsShow = true;
        }
        /// <summary>
        /// 构造器
        /// </summary>
        public MonitorToolBar3()
        {
            InitToolBar();
        }
    }
}
