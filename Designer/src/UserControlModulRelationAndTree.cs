//************************************
// 文件名：Designer/Ctl/DrawFlow/UserControlModulRelationAndTree.cs
// 文件功能描述：
// 
// 复合树状图的流程绘制控件
//
//************************************

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using CIRData;
using WELVEMEX;
using CIRComm;

namespace Designer
{
    /// <summary>
    /// 复合树状图的流程绘制控件，包含一个CDrawFlow和一个CDrawTree
    /// </summary>
    public class UserControlModulRelationAndTree : UserControl, IDisposable
    {
        /// <summary>
        /// 将该界面级联起来的grid
        /// </summary>
        private Grid mMainGrid = new Grid();

        /// <summary>
        /// 当前显示的模块
        /// </summary>
        private CData_Modul mModul;
        /// <summary>
        /// The toolbar, relation diagram, tree and navigation bar are built in InitObject and
        /// placed in LayOut.
        /// </summary>
        private UserControlModulDesignerToolBar mToolBar;
        private UserControlModulJobRelation jobRelation;
        private UserControlModulJobNodeTree jobNodeTree;
        /// <summary>
        /// The star widths give a 300:100 ratio. For example, 805 px of width minus the 5 px
        /// splitter column gives 600 px to the relation diagram and 200 px to the tree.
        /// </summary>
        private ColumnDefinition mGridColRelation = new ColumnDefinition() { Width = new GridLength(300, GridUnitType.Star) };
        private ColumnDefinition mGridColTree = new ColumnDefinition() { Width = new GridLength(100, GridUnitType.Star) };
        private CIRMenuNavigation mCIRMenuNavigation;
        /// <summary>
        /// The navigation row starts at height 0, hidden, matching the expander button's initial
        /// IsUp = true.
        /// </summary>
        private RowDefinition mRowModulNavigation = new RowDefinition() { Height = new GridLength(0) };

        /// <summary>
        /// 流程图界面的按钮
        /// </summary>
        private CIRExpanderButton ExpanderButton = new CIRExpanderButton();

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="modul"></param>
        public UserControlModulRelationAndTree(CData_Modul modul)
        {

            // mModul must be set before InitObject, which passes it to every child control.
            // InitObject must run before LayOut, which places those controls.
            mModul = modul;
         
            InitObject();
            LayOut();

            // The double-click handler is attached once jobRelation exists, and opens included
            // modules.
            jobRelation.MDrawFlow.JobDubClik += new EventHandler(DrawFlow_JobDubClik);
        }

        /// <summary>
        /// 资源释放
        /// </summary>
        public void Dispose()
        {
            // Disposes the child controls and drops references to them.
            mToolBar.Dispose();
            mToolBar = null;

            jobRelation.Dispose();
            jobRelation = null;

            jobNodeTree.Dispose();
            jobNodeTree = null;

            mMainGrid = null;
            mGridColRelation = null;
            mGridColTree = null;
            // Removes the handler added in LayOut. Without this, the module container would keep
            // this control alive and keep refreshing its navigation bar. Removal with a new
            // delegate works because delegates compare by target and method. This step must run
            // while mModul is still set.
            mModul.Parent.ModulCountChanged -= new EventHandler(Parent_ModulCountChanged);
            mModul = null;
        }

        /// <summary>
        /// 界面内容的内部布局
        /// </summary>
        private void LayOutContent()
        {
            Grid gridContent = new Grid();
            // Row 2 is the third row. LayOut adds the 28 px toolbar row and the navigation row
            // before calling this method, and the next line adds the star row.
            gridContent.SetValue(Grid.RowProperty, 2);
            mMainGrid.Children.Add(gridContent);
            
            mMainGrid.RowDefinitions.Add(new RowDefinition());            

            gridContent.ColumnDefinitions.Add(mGridColRelation);            
            jobRelation.BorderBrush = Brushes.Gray;
            jobRelation.BorderThickness = new Thickness(1, 1, 1, 1);
            gridContent.Children.Add(jobRelation);

            // Column 1 is a fixed 5 px strip for the splitter between the relation diagram (column
            // 0) and the tree (column 2).
            gridContent.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(5) });
            GridSplitter splitter = new GridSplitter();
            splitter.SetValue(Grid.ColumnProperty, 1);
            splitter.Width = 5;
            // The splitter does not take keyboard focus when dragged.
            splitter.Focusable = false;
            splitter.VerticalAlignment = VerticalAlignment.Stretch;
            splitter.HorizontalAlignment = HorizontalAlignment.Stretch;
            splitter.BorderThickness = new Thickness(0);
            gridContent.Children.Add(splitter);

            gridContent.ColumnDefinitions.Add(mGridColTree);

            Grid gTree = new Grid();
            // The tree is wrapped in its own grid in column 2. Its 1 px right margin keeps it off
            // the content grid's edge.
            gTree.SetValue(Grid.ColumnProperty, 2);
            gTree.Children.Add(jobNodeTree);
            jobNodeTree.Margin = new Thickness(0, 0, 1, 0);
            gridContent.Children.Add(gTree);          
        }

        /// <summary>
        /// 布局整体界面
        /// </summary>
        private void LayOut()
        {
            this.Content = mMainGrid;     
            
            // Row 0 is 28 px high and holds both the toolbar and the expander button.
            mMainGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(28) });
            // The toolbar gets the same ColumnDefinition objects that LayOutContent adds to the
            // content grid. Any width it sets on them resizes the diagram and tree panes.
            mToolBar.Relation = mGridColRelation;
            mToolBar.RelationTree = mGridColTree;
            mToolBar.SetValue(Grid.RowProperty, 0);
            mToolBar.SetValue(Grid.ColumnProperty, 0);
            mMainGrid.Children.Add(mToolBar);

            // The expander button shares row 0 with the toolbar. Aligning it right with a 10 px
            // margin keeps it at the toolbar's right end.
            ExpanderButton.SetValue(Grid.RowProperty, 0);
            ExpanderButton.HorizontalAlignment = HorizontalAlignment.Right;
            ExpanderButton.VerticalAlignment = VerticalAlignment.Top;
            ExpanderButton.Margin = new Thickness(0, 4, 10, 0);
            // Set directly on the button rather than through ExpanderButtonIsUp. The navigation
            // row is already 0 high, so the two agree.
            ExpanderButton.IsUp = true;
            mMainGrid.Children.Add(ExpanderButton);
            ExpanderButton.Click += new RoutedEventHandler(ExpanderButton_Click);
            
            mMainGrid.RowDefinitions.Add(mRowModulNavigation);
            mCIRMenuNavigation.SetValue(Grid.RowProperty, 1);
            mMainGrid.Children.Add(mCIRMenuNavigation);
            // The navigation bar gets the container's tree and the current module.
            mCIRMenuNavigation.MTree = mModul.Parent.MTree;
            mCIRMenuNavigation.MModul = mModul;
            // Keeps the navigation bar current when modules are added or removed. Dispose removes
            // this handler.
            mModul.Parent.ModulCountChanged += new EventHandler(Parent_ModulCountChanged);
            mCIRMenuNavigation.Click += new EventHandler(mCIRMenuNavigation_Click);
            LayOutContent();
        }

        private void mCIRMenuNavigation_Click(object sender, EventArgs e)
        {
            if (sender is CIRMenuNavigation)
            {
                CData_Modul modul = (sender as CIRMenuNavigation).ClickData;
                // A click that yields no module does nothing.
                if (modul == null)
                {
                    return;
                }
                DocumentContentModulDesigner modulDesigner = Global.MainForm.MAvalonDockCtl.ShowModulDesignerJobRelation(modul);
                // The opened designer shows its navigation bar: ExpanderButtonIsUp = false sets
                // its navigation row to 24 px.
                modulDesigner.ModulDesigner.ExpanderButtonIsUp = false;
            }
        }

        private void ExpanderButton_Click(object sender, RoutedEventArgs e)
        {
            // The button has already changed its IsUp state. Passing it through the property makes
            // the navigation row height follow it.
            this.ExpanderButtonIsUp = ExpanderButton.IsUp;
        }

        /// <summary>
        /// 模块数量变化时刷新导航栏
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Parent_ModulCountChanged(object sender, EventArgs e)
        {
            // Reassigning the tree and module makes the navigation bar pick up the changed module
            // list.
            mCIRMenuNavigation.MTree = mModul.Parent.MTree;
            mCIRMenuNavigation.MModul = mModul;
        }

        /// <summary>
        /// 初始化
        /// </summary>
        private void InitObject()
        {
            // Each view gets two context menus. The relation diagram gets a job menu and a graph
            // menu, and the tree gets a node menu and ContextMenuDesignerTree.
            ContextMenuJobRelation jobRelationMenu = new ContextMenuJobRelation();
            ContextMenuDesignerGraph designrGraphMenu = new ContextMenuDesignerGraph();
            jobRelation = new UserControlModulJobRelation(mModul, jobRelationMenu, designrGraphMenu);

            ContextMenuJobNodeTree jobNodeTreeMenu = new ContextMenuJobNodeTree();
            ContextMenuDesignerTree treeMenu = new ContextMenuDesignerTree();
            // The node menu receives the state of the flow reached through mModul.Parent.Parent.
            jobNodeTreeMenu.FlowState = mModul.Parent.Parent.State;
            jobNodeTree = new UserControlModulJobNodeTree(mModul, jobNodeTreeMenu, treeMenu);

            mToolBar = new UserControlModulDesignerToolBar(mModul);
            mToolBar.Modul = mModul;

            mCIRMenuNavigation = new CIRMenuNavigation();

            // A mouse press on the relation diagram moves keyboard focus to the toolbar's combo
            // box.
            jobRelation.MouseDown += new System.Windows.Input.MouseButtonEventHandler(jobRelation_MouseDown);

        }

        /// <summary>
        /// 流程设计界面的绘图区域中，DubClik触发的动作
        /// </summary>
        private void DrawFlow_JobDubClik(object sender, EventArgs e)
        {
            if (sender != null)
            {
                // The sender is the job data, not a control. Only include job nodes lead anywhere.
                if (sender is CData_Job && sender != null)
                {
                    CData_Job job = (CData_Job)sender;
                    if (job.NodeAttr == EJobNodeAttr.jnaJobNode)
                    {
                        if (job.TypeName == "include")
                        {
                            // Same lookup as the tree menu's sub-module item: climb to the module
                            // container and find the module named after the include job.
                            CDataContainer_Modul dc = job.Parent.Parent.Parent;
                            CData_Modul modul = dc.GetByName(job.Name);

                            // When no module matches, the message box is shown and nothing opens.
                            if (modul == null)
                            {
                                CIRPub.CIRMessageBox.ShowInfo("不存在模块" + job.Name);
                                return;
                            }
                            Global.MainForm.MAvalonDockCtl.ShowModulDesignerJobRelation(modul);
                        }
                    }
                }
            }            
        }

        void jobRelation_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            mToolBar.MCIRToolBarComboBox.Focus();
        }


        /// <summary>
        /// 流程图界面
        /// </summary>
        public UserControlModulJobRelation RelationForm
        {
            get
            {
                // Returns null after Dispose.
                return jobRelation;
            }
        }

        /// <summary>
        /// 树状图界面
        /// </summary>
        public UserControlModulJobNodeTree TreeForm
        {
            get
            {
                // Returns null after Dispose.
                return jobNodeTree;
            }
        }

        /// <summary>
        /// 工具栏界面
        /// </summary>
        public UserControlModulDesignerToolBar MToolBar
        {
            get
            {
                // Returns null after Dispose.
                return mToolBar;
            }
        }
        
       
        /// <summary>
        /// 节点绘图按钮的状态
        /// </summary>
        public bool ExpanderButtonIsUp
        {
            get
            {
                return ExpanderButton.IsUp;
            }
            set
            {
                // The button state and the navigation row height are changed together. IsUp true
                // hides the row at height 0, and false shows it at 24 px.
                ExpanderButton.IsUp = value;
                
                if (ExpanderButton.IsUp)
                {
                    mRowModulNavigation.Height = new GridLength(0);
                }
                else
                {
                    mRowModulNavigation.Height = new GridLength(24);
                }
            }
        }

        public void RefreshMenuNavigation()
        {
            // Refreshes the navigation bar only when one exists.
            if(mCIRMenuNavigation != null)
            {
                mCIRMenuNavigation.Refresh();
            }
        }
       
    }
}
