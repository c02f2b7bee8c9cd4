/*
 * Monitoring page for one module, laid out as a three-column grid: the dependency graph in column
 * 0, a splitter in column 1 and the job tree in column 2. MModul forwards the module to both child
 * views, which share one job context menu. Each MIsShow setter recomputes the column widths from
 * both flags, so either view can be hidden and the remaining one fills the page.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using CIRData;
using WELVEMEX;
using Monitor.Control;
using WPF.MDI;

namespace Monitor.UI
{
    /// <summary>
    /// 过程监控页面。
    /// </summary>
    public class GraphMoniPage : UserControl
    {
        private UserControlModulJobNodeTree mJobNodeTree;
        private UserControlModulJobRelation mJobRelation;
        /// <summary>
        /// One job context menu instance is handed to both the relation view and the tree, so both
        /// show the same menu.
        /// </summary>
        private ContextMenuGraphJob mContextMenuGraphJob = new ContextMenuGraphJob();

        private CData_Modul mModul;
        /// <summary>
        /// 正在监控的过程。
        /// </summary>
        public CData_Modul MModul
        {
            get { return this.mModul; }
            set
            {
                this.mModul = value;
                // Both child views are created in the constructor, so the module can be set at any
                // time after construction.
                this.mJobNodeTree.MModul = this.mModul;
                this.mJobRelation.MModul = this.mModul;              
            }
        }

        /// <summary>
        /// 是否显示树状视图。
        /// </summary>
        public bool MIsShowTree
        {
            set
            {
                // Setting the current value does nothing, so widths the user dragged with the
                // splitter are kept unless the flag really changes.
                if (this.mIsShowTree != value)
                {
                    this.mIsShowTree = value;
                    if (this.mIsShowTree)
                    {
                        // With the relation shown, the tree returns to a fixed 240 pixels beside
                        // the splitter. Alone, it gets 240 star, which, as the only column with a
                        // nonzero star width, fills the page.
                        if (this.mIsShowRelation)
                        {
                            this.mColumnDefinitionSplider.Width = new GridLength(5.0);
                            this.mColumnDefinitionTree.Width = new GridLength(240.0);
                        }
                        else
                        {
                            this.mColumnDefinitionSplider.Width = new GridLength(0.0);
                            this.mColumnDefinitionTree.Width = new GridLength(240, GridUnitType.Star);
                        }
                    }
                    else
                    {
                        // Hiding the tree leaves the relation column's width untouched, so a shown
                        // relation keeps filling the space.
                        this.mColumnDefinitionTree.Width = new GridLength(0.0);
                        this.mColumnDefinitionSplider.Width = new GridLength(0.0);
                    }
                }
            }
        }

        /// <summary>
        /// 是否显示依赖关系图。
        /// </summary>
        public bool MIsShowRelation
        {
            set
            {
                if (this.mIsShowRelation != value)
                {
                    this.mIsShowRelation = value;
                    if (this.mIsShowRelation)
                    {
                        // The relation column is star-sized, so it takes whatever the splitter and
                        // the fixed tree leave: on a 1000-pixel page with the tree shown, it gets
                        // 1000 - 5 - 240 = 755 pixels.
                        this.mColumnDefinitionRelation.Width = new GridLength(5.0, GridUnitType.Star);
                        if (this.mIsShowTree)
                        {
                            this.mColumnDefinitionSplider.Width = new GridLength(5.0);
                            this.mColumnDefinitionTree.Width = new GridLength(240.0);
                        }
                        else
                        {
                            this.mColumnDefinitionSplider.Width = new GridLength(0.0);
                            this.mColumnDefinitionTree.Width = new GridLength(0.0);
                        }
                    }
                    else
                    {
                        // With the relation hidden, the tree becomes star-sized so it alone fills
                        // the page, or it collapses to 0 if it is hidden as well.
                        this.mColumnDefinitionRelation.Width = new GridLength(0.0);
                        this.mColumnDefinitionSplider.Width = new GridLength(0.0);
                        if (this.mIsShowTree)
                        {
                            this.mColumnDefinitionTree.Width = new GridLength(240.0, GridUnitType.Star);
                        }
                        else
                        {
                            this.mColumnDefinitionTree.Width = new GridLength(0.0);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A default ColumnDefinition is one star wide, so at start the relation fills what the
        /// 5-pixel splitter and the 240-pixel tree leave.
        /// </summary>
        private ColumnDefinition mColumnDefinitionRelation = new ColumnDefinition();
        private ColumnDefinition mColumnDefinitionSplider = new ColumnDefinition()
        {
            Width = new GridLength(5.0)
        };
        private ColumnDefinition mColumnDefinitionTree = new ColumnDefinition()
        {
            Width = new GridLength(240.0)
        };

        /// <summary>
        /// 依赖关系视图。
        /// </summary>
        public UserControlModulJobRelation MJobRelation
        {
            get
            {
                return this.mJobRelation;
            }
        }

        /// <summary>
        /// 树状图。
        /// </summary>
        public UserControlModulJobNodeTree MJobNodeTree
        {
            get
            {
                return this.mJobNodeTree;
            }
        }

        private Grid grid = new Grid();

        /// <summary>
        /// Both flags start true to match the initial widths, so setting either to true first
        /// changes nothing.
        /// </summary>
        private bool mIsShowTree = true;
        private bool mIsShowRelation = true;

        /// <summary>
        /// 初始化窗口。
        /// </summary>
        public GraphMoniPage()
        {
            //添加网格
            this.Content = this.grid;

            //添加依赖列
            this.grid.ColumnDefinitions.Add(this.mColumnDefinitionRelation);

            // 设计器的右键菜单
            ContextMenuDesignerGraph designerGraphMenu = new ContextMenuDesignerGraph();
            //添加依赖子控件
            this.mJobRelation = new UserControlModulJobRelation(mContextMenuGraphJob, designerGraphMenu);
            // Column 0 is the first definition added; the splitter and the tree take columns 1 and
            // 2 in the same order of adding.
            this.mJobRelation.SetValue(Grid.ColumnProperty, 0);
            this.mJobRelation.BorderThickness = new Thickness(1);
            this.mJobRelation.BorderBrush = Brushes.Gray;
            this.grid.Children.Add(this.mJobRelation);

            //添加分割条
            this.grid.ColumnDefinitions.Add(this.mColumnDefinitionSplider);
            GridSplitter splitter = new GridSplitter();
            splitter.Width = 5.0;
            // The splitter does not take keyboard focus, and with ShowsPreview off, dragging
            // resizes the neighbouring columns live.
            splitter.Focusable = false;
            splitter.VerticalAlignment = VerticalAlignment.Stretch;
            splitter.HorizontalAlignment = HorizontalAlignment.Stretch;
            splitter.Background = Brushes.LightGray;
            splitter.ShowsPreview = false;
            splitter.SetValue(Grid.ColumnProperty, 1);
            this.grid.Children.Add(splitter);

            //添加树列
            this.grid.ColumnDefinitions.Add(this.mColumnDefinitionTree);
            // 设计器的右键菜单
            ContextMenuDesignerTree designerTreeMenu = new ContextMenuDesignerTree();
            //添加树子控件
            this.mJobNodeTree = new UserControlModulJobNodeTree(mContextMenuGraphJob, designerTreeMenu);
            this.mJobNodeTree.SetValue(Grid.ColumnProperty, 2);
            // The tree here does not accept dragged items.
            this.mJobNodeTree.IsAcceptDrag = false;
            this.grid.Children.Add(this.mJobNodeTree);
        }
    }
}
