/*
 * Side navigation panel. A three-row grid holds the resource tree module on top, a 4-pixel
 * splitter, and the MDI window list below. Each module can be shown or hidden through a bool
 * property. The setter raises FormCountChanging, removes the module from the grid, adds it back
 * only when shown, then resizes the rows and raises FormCountChanged. Each module's close button
 * hides it through the same property. The file also defines a right-to-left expander and the
 * resource tree's context menu. That menu enables its expand and collapse items by the selected
 * node and works on the main form's tree.
 */
using System;
using System.Windows.Controls;
using WELVEMEX;
using CIRData;
using CIRResources;

namespace Monitor.UI
{

    /// <summary>
    /// The two modules are created in the constructor before layout, because ThisLayOut reads both.
    /// </summary>
    public class UserControlNavigationForm : UserControl
    {
        #region 成员变量
        /// <summary>
        /// The splitter sits in the middle row and is never removed; it is hidden by setting that
        /// row's height to 0.
        /// </summary>
        private System.Windows.Controls.GridSplitter mFormGridSplitter = new System.Windows.Controls.GridSplitter();
        /// <summary>
        /// 模块资源树窗口显示状态
        /// </summary>
        private bool mIsShowResourceTree = true;
        /// <summary>
        /// 模块资源树窗口
        /// </summary>
        private ResourceTreeModule mResourceTreeModule;
        /// <summary>
        /// Window list module shown in row 2; mIsShowWindowsList tracks whether it is currently a
        /// child of the grid.
        /// </summary>
        private WindowsListModule mWindowsListModule;
        private bool mIsShowWindowsList = true;

        private System.Windows.Controls.Grid mMainGrid = new Grid();
        /// <summary>
        /// Star heights of 400 and 300 split the space left after the 4-pixel splitter in a 4:3
        /// ratio. For 704 pixels, 700 remain, giving 400 to the tree and 300 to the list.
        /// </summary>
        private RowDefinition mRowResourceTree = new RowDefinition(){Height =
            new System.Windows.GridLength(400, System.Windows.GridUnitType.Star) };
        private RowDefinition mRowGridSplitter = new RowDefinition() { Height = 
            new System.Windows.GridLength(4)};
        private RowDefinition mRowWindowsList = new RowDefinition() { Height =
            new System.Windows.GridLength(300, System.Windows.GridUnitType.Star) };

        #endregion

        public ResourceTreeModule MResourceTreeModule
        {
            get { return mResourceTreeModule; }
        }


        /// <summary>
        /// FormCountChanging is raised before a module is added or removed; FormCountChanged is
        /// raised after the rows are resized.
        /// </summary>
        public event EventHandler FormCountChanging;
        public event EventHandler FormCountChanged;

        /// <summary>
        /// 是否显示模块资源树窗口
        /// </summary>
        public bool IsShowResourceTree
        {
            get
            {
                return mIsShowResourceTree;
            }
            set
            {
                // Changing is raised even when the value is unchanged. Removing before adding
                // keeps the grid from holding the module twice when true is set again.
                OnFormCountChanging(this, EventArgs.Empty);
                RemoveResourceTreeModuleFromGrid();

                mIsShowResourceTree = value;
                if (mIsShowResourceTree)
                {
                    // The Grid.Row value set in ThisLayOut stays on the module, so it returns to
                    // row 0.
                    mMainGrid.Children.Add(this.mResourceTreeModule);
                }
                ThisGridSizeControl();
            }
        }



        /// <summary>
        /// 是否显示窗口列表
        /// </summary>
        public bool IsShowWindowsList
        {
            get
            {
                return mIsShowWindowsList;
            }
            set
            {
                OnFormCountChanging(this, EventArgs.Empty);
                RemoveWindowsListFromGrid();

                mIsShowWindowsList = value;
                if (mIsShowWindowsList)
                {
                    // Re-added to row 2 through the Grid.Row value set in ThisLayOut.
                    mMainGrid.Children.Add(this.mWindowsListModule);
                }
                ThisGridSizeControl();
            }
        }

        /// <summary>
        /// With no subscribers the event is null and nothing is raised.
        /// </summary>
        private void OnFormCountChanging(object sender, EventArgs e)
        {
            if (this.FormCountChanging != null)
            {
                this.FormCountChanging(sender, e);
            }
        }

        private void OnFormCountChanged(object sender, EventArgs e)
        {
            if (this.FormCountChanged != null)
            {
                this.FormCountChanged(sender, e);
            }
        }


        /// <summary>
        /// 把模块资源树窗口从Grid中移出
        /// </summary>
        private void RemoveResourceTreeModuleFromGrid()
        {
            // Removes only the first ResourceTreeModule found; if none is in the grid, this is a
            // no-op.
            for (int i = 0; i < mMainGrid.Children.Count; ++i)
            {
                if (mMainGrid.Children[i] is ResourceTreeModule)
                {
                    mMainGrid.Children.RemoveAt(i);
                    return;
                }
            }
        }


        /// <summary>
        /// Same as above for the window list; the index loop ends at the first match.
        /// </summary>
        private void RemoveWindowsListFromGrid()
        {
            for (int i = 0; i < mMainGrid.Children.Count; ++i)
            {
                if (mMainGrid.Children[i] is WindowsListModule)
                {
                    mMainGrid.Children.RemoveAt(i);
                    return;
                }
            }
        }
		
        /// <summary>
        /// A hidden module's row gets height 0, and the splitter row is 4 pixels only when both are
        /// shown. With the tree hidden, rows 0 and 1 are 0 and the list's 300* takes all the
        /// height.
        /// </summary>
        private void ThisGridSizeControl()
        {
            if (!mIsShowWindowsList)
            {
                this.mRowWindowsList.Height = new System.Windows.GridLength(0.0);
            }
            else
            {
                this.mRowWindowsList.Height = new System.Windows.GridLength(300, System.Windows.GridUnitType.Star);
            }

            if (!mIsShowResourceTree)
            {
                this.mRowResourceTree.Height = new System.Windows.GridLength(0.0);
            }
            else
            {
                this.mRowResourceTree.Height = new System.Windows.GridLength(400, System.Windows.GridUnitType.Star);
            }

            this.mRowGridSplitter.Height = (mIsShowWindowsList && mIsShowResourceTree)
                ? new System.Windows.GridLength(4) : new System.Windows.GridLength(0);

            // Raised last, so handlers see the new row heights.
            OnFormCountChanged(this, EventArgs.Empty);
        }
		
        #region 自定义事件

 
        /// <summary>
        /// Acts only when the list is shown, so clicking while it is hidden raises no events.
        /// </summary>
        private void CloseButtonList_Click(object sender, EventArgs e)
        {
            if (IsShowWindowsList)
            {
                IsShowWindowsList = false;
            }
        }

        /// <summary>
        /// Acts only when the tree is shown, so clicking while it is hidden raises no events.
        /// </summary>
        private void CloseButtonResource_Click(object sender, EventArgs e)
        {
            if (IsShowResourceTree)
            {
                IsShowResourceTree = false;
            }
        }

        #endregion


        /// <summary>
        /// Builds the grid once. Row definitions are added in order 0 to 2 and each child is tagged
        /// with its row. The splitter is added last, so it draws above the modules. Any exception
        /// is shown in a message box instead of being thrown.
        /// </summary>
        private void ThisLayOut()
        {
            try
            {
                this.mFormGridSplitter.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                this.mFormGridSplitter.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                this.mFormGridSplitter.ShowsPreview = false;
                this.mFormGridSplitter.Background = System.Windows.Media.Brushes.Transparent;
                // Matches the fixed 4-pixel height of the splitter row.
                this.mFormGridSplitter.Height = 4;

                this.mResourceTreeModule.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
                this.mWindowsListModule.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;

                mMainGrid.RowDefinitions.Add(this.mRowResourceTree);
                mMainGrid.RowDefinitions.Add(this.mRowGridSplitter);
                mMainGrid.RowDefinitions.Add(this.mRowWindowsList);

                this.mResourceTreeModule.SetValue(System.Windows.Controls.Grid.RowProperty, 0);
                this.mFormGridSplitter.SetValue(System.Windows.Controls.Grid.RowProperty, 1);
                this.mWindowsListModule.SetValue(System.Windows.Controls.Grid.RowProperty, 2);

                this.mMainGrid.Children.Add(this.mResourceTreeModule);
                this.mMainGrid.Children.Add(this.mWindowsListModule);
                this.mMainGrid.Children.Add(this.mFormGridSplitter);

                this.Content = this.mMainGrid;
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message);
            }
        }

        #region 构造

        /// <summary>
        /// Needs Global.CIRData and Global.MainForm.MMdiManager to be set. The modules must exist
        /// before ThisLayOut, and close buttons are hooked only after layout.
        /// </summary>
        public UserControlNavigationForm()
        {
            mResourceTreeModule = new ResourceTreeModule(Global.CIRData);
            mWindowsListModule = new WindowsListModule(Global.MainForm.MMdiManager);
            ThisLayOut();
            this.mResourceTreeModule.CloseButton.Click += new EventHandler(
                    CloseButtonResource_Click);
            this.mWindowsListModule.CloseButton.Click += new EventHandler(CloseButtonList_Click);
        }
        #endregion
    }

    #region ResourceTreeExpander
    /// <summary>
    /// An expander that only switches its FlowDirection to RightToLeft when built.
    /// </summary>
    public class ResourceTreeExpander : CIRExpander
    {
        private void InitContext()
        {
            FlowDirection = System.Windows.FlowDirection.RightToLeft;
        }

        public ResourceTreeExpander()
            : base()
        {
            InitContext();
        }
    }
    #endregion

    #region ResourceTreeCotextMenu
    /// <summary>
    /// Context menu for the resource tree root. Items either bind shared commands or have click
    /// handlers that act on the main form's tree.
    /// </summary>
    public class ResourceTreeCIRContextMenuModulRoot : CIRContextMenu
    {
        private CIRMenuItem itemSelectedNodeExpand;
        private CIRMenuItem itemSelectedNodeCollapse;

        private void InitContext()
        {
            CIRMenuItem itemTemp;
            //刷新
            itemTemp = new CIRMenuItem("刷新", Commands.CMDResourceTreeRefresh, ECommonICON.BMResourceRefresh);
            this.Items.Add(itemTemp);
            this.Items.Add(new CIRMenuSplider());

            //************************************************
            //展开指定层次
            itemSelectedNodeExpand = new CIRMenuItem("展开选中节点",
                Commands.CMDResourceTreeExpandAll,
                ECommonICON.BMResourceExpand);
            this.Items.Add(itemSelectedNodeExpand);

            //收缩指定层次
            itemSelectedNodeCollapse = new CIRMenuItem("收缩选中节点",
                Commands.CMDResourceTreeCollapseAll,
                ECommonICON.BMResourceCollapse);
            this.Items.Add(itemSelectedNodeCollapse);

            this.Items.Add(new CIRMenuSplider());
            //************************************************
            //展开所有节点
            itemTemp = new CIRMenuItem("展开所有节点", null, ECommonICON.NULLICON);
            itemTemp.Click += new System.Windows.RoutedEventHandler(itemExpandRoot_Click);
            this.Items.Add(itemTemp);

            //收缩所有节点
            itemTemp = new CIRMenuItem("收缩所有节点", null, ECommonICON.NULLICON);
            itemTemp.Click += new System.Windows.RoutedEventHandler(itemCollapseRoot_Click);
            this.Items.Add(itemTemp);


            this.Items.Add(new CIRMenuSplider());
            //************************************************
            //图形监控
            CIRMenuItem item_3 = new CIRMenuItem("图形监控", Commands.CMDNewGraphMoni, ECommonICON.BMRelationMonitor);
            this.Items.Add(item_3);

            CIRMenuItem item_4 = new CIRMenuItem("模块代码", Commands.CMDShowModulCodeFromResourceTree, ECommonICON.NULLICON);
            this.Items.Add(item_4);

            this.Items.Add(new CIRMenuSplider());
            //任务监控
            CIRMenuItem item_5 = new CIRMenuItem("任务监控", Commands.CMDNewJobMoni, ECommonICON.NULLICON);
            this.Items.Add(item_5);

            this.Items.Add(new CIRMenuSplider());
            //模块属性
            CIRMenuItem item_6 = new CIRMenuItem("模块属性", null, ECommonICON.NULLICON);
            this.Items.Add(item_6);

            // The Opened handler refreshes the enabled state each time the menu opens.
            this.Opened += new System.Windows.RoutedEventHandler(ContextMenuTreeView_Opened);
        }

        public ResourceTreeCIRContextMenuModulRoot()
            : base()
        {
            InitContext();
        }

        #region 自定义右键菜单项事件
        /// <summary>
        /// 展开所有节点
        /// </summary>
        private void itemExpandRoot_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The root is selected first because expansion works on the selected item, and the
            // root stays selected afterwards.
            Global.MainForm.MResourceTree.MTreeView.RootNode.IsSelected = true;
            Global.MainForm.MResourceTree.MTreeView.ExpandSelectedItemSubtree();
        }

        /// <summary>
        /// 收缩所有节点
        /// </summary>
        private void itemCollapseRoot_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The root is selected first because collapsing works on the selected item, and the
            // root stays selected afterwards.
            Global.MainForm.MResourceTree.MTreeView.RootNode.IsSelected = true;
            Global.MainForm.MResourceTree.MTreeView.CollapseSelectedItemSubtree();
        }

        /// <summary>
        /// 获取右键菜单对应的TreeView(获取到的值不为空!!!),并更改显示.
        /// </summary>
        private void ContextMenuTreeView_Opened(object sender, System.Windows.RoutedEventArgs e)
        {
            // Both items start disabled and are enabled only when a selected node has child items.
            // A leaf module node with zero items leaves both disabled.
            this.itemSelectedNodeExpand.IsEnabled = false;
            this.itemSelectedNodeCollapse.IsEnabled = false;

            WELVEMEX.CIRTreeViewItem selectedItem = Global.MainForm.MResourceTree.MTreeView.SelectedCIRItem;
            if (selectedItem != null)
            {
                this.itemSelectedNodeExpand.IsEnabled = (selectedItem.Items.Count > 0);
                this.itemSelectedNodeCollapse.IsEnabled = (selectedItem.Items.Count > 0);
            }

        }
        #endregion

    }

    #endregion 
    
    
}
