/*
 * Builds the module designer: a bottom-tab control whose first tab (index 0) holds the module's
 * XML editor and whose second (index 1) holds the relation and tree view. A split button and a
 * node-count panel sit over the same grid cell. Edits on the code tab arm a WinForms timer whose
 * tick copies the editor text into the module's XMLString, so the module catches up with typing in
 * steps rather than on every keystroke. Selecting the code tab shows the split button and arms the
 * timer at 500 ms. Selecting the view shows the count panel, which recounts whenever the job
 * container reports a job or relation change.
 */
using CIRData;
using CIRPub;
using CIRResources;
using WELVEMEX;
using static CIRResources.SImageManager;
using ICSharpCode.TextEditor;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Linq;
using System.Collections.Generic;
//in 2.0 WindowsFormsIntegration
using WindowsFormsInteg = System.Windows.Forms.Integration;

namespace Designer
{
    /// <summary>
    /// A 16x16 image pinned to the bottom-right corner that runs the split-code command on a left
    /// click; MIsSplit only swaps its icon and tooltip, showing the split icon while not split.
    /// </summary>
    class SplitButton : Image, IDisposable
    {
        private ImageSource splitsource;
        private ImageSource unsplitsource;
        private bool mIsSplit;

        public bool MIsSplit
        {
            get { return mIsSplit; }
            set 
            {
                mIsSplit = value;
                if (!mIsSplit)
                {
                    this.Source = splitsource;
                    this.ToolTip = "拆分代码窗口";
                }
                else
                {
                    this.Source = unsplitsource;
                    this.ToolTip = "合并代码窗口";
                }
            }
        }

        private void SplitButton_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Commands.CMDSplitCodoForm.Run();
        }

        public SplitButton()
        {
            VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            Margin = new Thickness(0, 0, 5, 2);
            splitsource = ImageManager.CommonICON(ECommonICON.CodeSplite).Source;
            unsplitsource = ImageManager.CommonICON(ECommonICON.CodeUnSpite).Source;
            // Assigned through the property so Source and ToolTip are set before first display.
            MIsSplit = false;
            this.Width = 16;
            this.Height = 16;
            this.MouseLeftButtonDown += new MouseButtonEventHandler(SplitButton_MouseLeftButtonDown);
        }

        /// <summary>
        /// Drops the two image references only; the click handler stays attached.
        /// </summary>
        public void Dispose()
        {
            splitsource = null;
            unsplitsource = null;
        }
    }

    /// <summary>
    /// A text line with the module's group, task and total node counts.
    /// </summary>
    class ModulTotalPanle : TextBlock, IDisposable
    {
        private CData_Modul mModul;

        /// <summary>
        /// The total is the whole list, so it also counts nodes that are neither groups nor jobs: 3
        /// groups, 10 jobs and 2 comments give 3, 10 and 15.
        /// </summary>
        private void SetText()
        {
            List<CData_Job> list = mModul.DataContainer_Job.ToListNode();
            int groupcount = list.Where(j => j.NodeAttr == EJobNodeAttr.jnaGroupNode).Count();
            int taskcount = list.Where(j => j.NodeAttr == EJobNodeAttr.jnaJobNode).Count();
            int totalcount = list.Count;
            Text = "组节点数： " + groupcount + "    任务节点数: " + taskcount + "     合计: " + totalcount;
        }

        private void DataContainer_Job_JobChanged(object sender, EventArgs e)
        {
            SetText();
        }

        private void DataContainer_Job_RelationChanged(object sender, EventArgs e)
        {
            SetText();
        }

        public void Refresh()
        {
            SetText();
        }

        public ModulTotalPanle(CData_Modul modul)
        {
            mModul = modul;
            VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            Margin = new Thickness(0, 0, 50, 2);
            SetText();
            if (mModul != null)
            {
                // Both container events lead to the same full recount.
                mModul.DataContainer_Job.RelationChanged += new EventHandler(DataContainer_Job_RelationChanged);
                mModul.DataContainer_Job.JobChanged += new EventHandler(DataContainer_Job_JobChanged);
            }
        }

        /// <summary>
        /// Removing with fresh delegate instances works because delegates with the same target and
        /// method compare equal.
        /// </summary>
        public void Dispose()
        {
            mModul.DataContainer_Job.RelationChanged -= new EventHandler(DataContainer_Job_RelationChanged);
            mModul.DataContainer_Job.JobChanged -= new EventHandler(DataContainer_Job_JobChanged);
            mModul = null;
        }
    }

    /// <summary>
    /// UserControlModulTab.xaml 的交互逻辑
    /// </summary>
    public class UserControlModulDesigner : UserControl, IDisposable
    {
        UserControlModulXMLEditor xmlEditor;
        UserControlModulRelationAndTree mRelationAndTree;
        /// <summary>
        /// Created at field initialisation because IsShowView and the selection handler read it.
        /// </summary>
        CIRTabControl tab = new CIRTabControl();
        /// <summary>
        /// Drives the delayed copy of editor text into the module; it is idle until armed.
        /// </summary>
        System.Windows.Forms.Timer mTimer = new System.Windows.Forms.Timer();
        //拆分按钮
        internal SplitButton MSplitButton
        {
            get { return mSplitButton; }
        }
        /// <summary>
        /// The constructor replaces this instance with a new one before InitDesigner adds the
        /// button to the grid.
        /// </summary>
        SplitButton mSplitButton= new SplitButton();
        bool mIsReadOnly = true;

        private CData_Modul mModul;
        private ModulTotalPanle mModulTotalPanle;

        #region 事件响应
        /// <summary>
        /// SelectionChanged is a routed event, so selection changes inside nested controls bubble
        /// up here; the OriginalSource check keeps only the tab control's own changes, and a null
        /// argument returns at once.
        /// </summary>
        private void tab_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e == null)
                return;
            if (e.OriginalSource != sender)
                return;

            if (sender is TabControl)
            {
                TabControl tbCtl = sender as TabControl;
                // Code tab: the 500 ms first tick syncs the text and focuses the editor soon after
                // the switch.
                if (tbCtl.SelectedIndex == 0)
                {
                    mSplitButton.Visibility = System.Windows.Visibility.Visible;
                    mModulTotalPanle.Visibility = System.Windows.Visibility.Hidden;
                    mTimer.Interval = 500;
                    mTimer.Enabled = true;
                }
                else
                {
                    mSplitButton.Visibility = System.Windows.Visibility.Hidden;
                    mModulTotalPanle.Visibility = System.Windows.Visibility.Visible;
                }
                //刷新标签Item显示
                if (TabItemChanged != null)
                    TabItemChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Copies the text only when it differs from XMLString, focuses the editor, then disarms
        /// itself and restores the 2000 ms interval. Example: switching to the code tab gives a
        /// tick after 500 ms; the interval then becomes 2000, so later edits reach the module about
        /// 2 s after the timer is armed.
        /// </summary>
        private void mTimer_Tick(object sender, EventArgs e)
        {
            if (mModul.XMLString != xmlEditor.MEditor.Document.TextContent)
            {
                mModul.XMLString = xmlEditor.MEditor.Document.TextContent;
            }
            if (!xmlEditor.MEditor.Focused)
            { 
                xmlEditor.MEditor.Focus();
            }
            mTimer.Enabled = false;
            if (mTimer.Interval != 2000)
            {
                mTimer.Interval = 2000;
            }
        }

        /// <summary>
        /// Typing arms the timer only while the code tab is selected.
        /// </summary>
        private void MEditor_TextChanged(object sender, EventArgs e)
        {
            if (tab.SelectedIndex == 0)
            {
                mTimer.Enabled = true;
            }
        }

        //通过设计界面打开时，编辑器的光标位置调整回调方法
        private void Caret_PositionChanged(object sender, EventArgs e)
        {
            Caret cret = sender as Caret;
            if (cret == null)
                return;

            {
                Global.MainForm.MStatusBar.MEditorStatusBarItem.RowNum = cret.Line + 1;
                Global.MainForm.MStatusBar.MEditorStatusBarItem.ColNum = cret.Column + 1;
                Global.MainForm.MStatusBar.MEditorStatusBarItem.CharLocal = cret.Position.X + 1;
            }
        }

        private void Caret_CaretModeChanged(object sender, EventArgs e)
        {
            Caret cret = sender as Caret;
            if (cret == null)
                return;

            // True means insert mode; any other caret mode is shown as overwrite.
            Global.MainForm.MStatusBar.MEditorStatusBarItem.InsOrOVR = cret.CaretMode == CaretMode.InsertMode ? true : false;
        }
        #endregion

        public void RefreshMenuNavigation()
        {
            mRelationAndTree.RefreshMenuNavigation();
        }

        public void RefreshModulTotalPanle()
        {
            mModulTotalPanle.Refresh();
        }

        private void InitDesigner()
        {
            // All three children share the grid's single cell; their bottom-right alignment and
            // margins place the split button and the count panel over the tab strip.
            Grid root = new Grid();
            //TAB主界面
            tab.TabStripPlacement = Dock.Bottom;
            tab.BorderThickness = new Thickness(0);
            //Tab代码编辑
            CIRTabItem tabItem = new CIRTabItem();
            tabItem.Content = xmlEditor;
            tabItem.Title = "模块代码";
            tabItem.ICON = ImageManager.CommonICON(ECommonICON.BMModulCode).Source;
            ContextMenuXMLEditor mContectMenu = new ContextMenuXMLEditor(xmlEditor.MEditor);
            tabItem.BorderThickness = new Thickness(0);
            tab.Items.Add(tabItem);

            //Tab布局编辑
            CIRTabItem tabItem1 = new CIRTabItem();
            tabItem1.Content = mRelationAndTree;
            tabItem1.Title = "模块视图";
            tabItem1.ICON = ImageManager.CommonICON(ECommonICON.BMModulJobRelation).Source;
            tabItem1.BorderThickness = new Thickness(0);
            tab.Items.Add(tabItem1);

            //当前Item变化回调函数
            tab.SelectionChanged += new SelectionChangedEventHandler(tab_SelectionChanged);
            //add
            root.Children.Add(tab);
            root.Children.Add(mSplitButton);

            // The panel has to exist before IsShowView is set below, because the selection handler
            // changes its Visibility.
            mModulTotalPanle = new ModulTotalPanle(mModul);
            root.Children.Add(mModulTotalPanle);

            //主界面
            this.Content = root;
            this.Background = new SolidColorBrush(PubBase.base_CIRToolBarContainerColor());
            // Opens on the view tab, which through the selection handler hides the split button
            // and shows the count panel.
            this.IsShowView = true;
        }

        /// <summary>
        /// 数据流XML任务模块
        /// </summary>
        public CData_Modul MDataModul
        {
            get { return mModul; }
        }

        public bool IsReadOnly
        {
            get
            {
                return mIsReadOnly;
            }
            set
            {
                //控制TAB界面的只读,
                mIsReadOnly = value;
            }
        }

        /// <summary>
        /// True only when the view tab (index 1) is selected; false also covers the code tab and no
        /// selection.
        /// </summary>
        public bool IsShowView
        {
            get
            {
                if (tab.SelectedIndex == 1)
                    return true;
                else
                    return false;
            }
            set
            {
                if (value)
                {
                    tab.SelectedIndex = 1;
                }
                else
                {
                    tab.SelectedIndex = 0;
                }
                tab_SelectionChanged(this.tab, null);
            }
        }
        /// <summary>
        /// 模块的XML代码编辑器
        /// </summary>
        public UserControlModulXMLEditor XMLEditor
        {
            get { return xmlEditor; }
        }
        /// <summary>
        /// 作业，网路拓扑关系视图
        /// </summary>
        public UserControlModulJobRelation RelationForm
        {
            get { return mRelationAndTree.RelationForm; }
        }

        public bool ExpanderButtonIsUp
        {
            set
            {
                mRelationAndTree.ExpanderButtonIsUp = value;
            }
        }
        /// <summary>
        /// 作业，树形视图
        /// </summary>
        public UserControlModulJobNodeTree TreeForm
        {
            get { return mRelationAndTree.TreeForm; }
        }
        /// <summary>
        /// 编辑模块快捷工具条
        /// </summary>
        public UserControlModulDesignerToolBar MToolBar
        {
            get { return mRelationAndTree.MToolBar; }
        }

        #region 事件
        /// <summary>
        /// Raised after each tab switch that passes the selection checks, so listeners can refresh
        /// the tab's display.
        /// </summary>
        public event EventHandler TabItemChanged; 
        #endregion

        /// <summary>
        /// Caret and text handlers attach to the editor's active text area here; InitDesigner runs
        /// last because it places xmlEditor and mRelationAndTree, which must already exist.
        /// </summary>
        public UserControlModulDesigner(CData_Modul modul)
        {
            this.BorderThickness = new System.Windows.Thickness(0);
            mModul = modul;
            //XML代码编辑
            xmlEditor = new UserControlModulXMLEditor(modul);

            xmlEditor.MEditor.ActiveTextAreaControl.Caret.PositionChanged += new EventHandler(Caret_PositionChanged);
            xmlEditor.MEditor.ActiveTextAreaControl.Caret.CaretModeChanged += new EventHandler(Caret_CaretModeChanged);
            xmlEditor.MEditor.TextChanged += new EventHandler(MEditor_TextChanged);
            mRelationAndTree = new UserControlModulRelationAndTree(modul);
            mSplitButton = new SplitButton();

            mTimer.Interval = 2000;
            mTimer.Tick += new EventHandler(mTimer_Tick);
            // Start followed by Enabled = false leaves the timer idle with its Tick handler
            // attached; it runs only once armed by a code-tab selection or edit.
            mTimer.Start();
            mTimer.Enabled = false;

            InitDesigner();
        }

        /// <summary>
        /// Stops the timer before dropping it so no further tick runs against the cleared fields,
        /// and clears TabItemChanged so its listeners are released.
        /// </summary>
        public void Dispose()
        {
            xmlEditor.Dispose();
            xmlEditor = null;
            mSplitButton.Dispose();
            mSplitButton = null;
            mModulTotalPanle.Dispose();
            mModulTotalPanle = null;

            mTimer.Stop();
            mTimer = null;
            tab = null;
            mRelationAndTree.Dispose();
            mRelationAndTree = null;
            TabItemChanged = null;
        }
    }
}
