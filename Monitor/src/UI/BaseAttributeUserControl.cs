/*
 * Builds a read-only attribute view of one job. The job name sits in a top row, the numbering,
 * flow, module, program, parameter, type, agent and label fields fill a two-column centre, and the
 * description sits in a bottom row. The constructor stores the job, builds the whole layout
 * through InitContext and its row builders, then fills every text box in LoadData. The text boxes
 * are fields so that LoadData can reach them after the builders return, and nothing in the control
 * writes back to the job.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using CIRData;
using WPF.MDI;
using Monitor;
using static CIRResources.SImageManager;
using CIRComm;


namespace Monitor.UI
{
    /// <summary>
    /// Shows a single CData_Job. mCDataJob is set only in the constructor, so the control cannot be
    /// switched to another job afterwards.
    /// </summary>
    public class BaseAttributeUserControl : UserControl
    {
        /// <summary>
        /// Root three-row layout. It becomes the control's Content, and the top and bottom builders
        /// add straight into it.
        /// </summary>
        private Grid mGrid; //新建一个整的网格
        //============任务名称
        private MonitorTextBox mJobNameMonitorTextBox; //任务名称描述

        //============任务描述
        private MonitorTextBox mJobDescMonitorTextBox; //任务描述描述

        //任务编号
        private MonitorTextBox mJobNoMonitorTextBox; //任务编号描述

        //流程名称
        private MonitorTextBox mFlowNameMonitorTextBox; //流程名称描述

        //流程模块
        private MonitorTextBox mModuleMonitorTextBox; //流程模块描述

        //程序名称
        private MonitorTextBox mAppNameMonitorTextBox; //程序名称描述

        //环境参数
        private MonitorTextBox mEnvironmentParameterMonitorTextBox; //环境参数描述：

        //运行参数
        private MonitorTextBox mRuningParameterMonitorTextBox; //运行参数描述

        //任务类型
        private MonitorTextBox mJobTypeMonitorTextBox; //任务类型描述

        //执行代理
        private MonitorTextBox mAgentMonitorTextBox; //执行代理描述

        //监控标签
        private MonitorTextBox mMoniLabelMonitorTextBox; //监控标签

        /// <summary>
        /// Must be set before InitContext runs, because CenterLeftBottomBorder and
        /// CenterRightColumn already read Para and AgentID from it while building.
        /// </summary>
        private CData_Job mCDataJob; //作业基本属性数据

        /// <summary>
        /// Adds each row definition and then fills that row. The builders set Grid.Row themselves,
        /// so their children land in rows 0, 1 and 2 whatever the call order.
        /// </summary>
        private void InitContext()
        {
            mGrid = new Grid(); //新建一个整窗体网格
            //一行放任务名称，一行放属性，一行放任务描述
            RowDefinition rd = new RowDefinition() { Height = new GridLength(40) };
            mGrid.RowDefinitions.Add(rd);
            CreateTopRow();

            // A RowDefinition without a Height defaults to one star, so the centre takes all
            // height left after the two 40-pixel rows; in a 500-pixel control that is 420.
            RowDefinition rd1 = new RowDefinition(); //自动拉伸
            mGrid.RowDefinitions.Add(rd1);
            CreateCenterRow();

            RowDefinition rd2 = new RowDefinition() { Height = new GridLength(40) };
            mGrid.RowDefinitions.Add(rd2);
            CreateBottomRow();

            this.Content = mGrid;
        }
        /// <summary>
        /// 创建属性顶部行
        /// </summary>
        private void CreateTopRow()
        {
            //分一行，下边框加分割线
            Border bd = new Border() 
            { 
                BorderThickness = new Thickness(0, 0, 0, 1),
                BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#A5A5A5")), 
                Margin = new Thickness(30, 0, 30, 0) 
            };
            // A thickness of (0,0,0,1) draws only the bottom edge, so the header shows as a line
            // under the job name, inset 30 pixels on both sides, in the fixed 40-pixel row 0.
            bd.SetValue(Grid.RowProperty, 0);
            mGrid.Children.Add(bd);
            StackPanel sp = new StackPanel()
            {
                Orientation = Orientation.Horizontal,
                Margin = new Thickness(50, 0, 0, 0)
            };
            // The caption starts 30 pixels of border margin plus 50 of panel margin, 80 in all,
            // the same offset CreateBottomRow gives its panel. Both boxes are also 450 wide, so
            // the name and description fields line up.
            bd.Child = sp;
            MonitorTextBlock mtb = new MonitorTextBlock("任务名称：");
            mtb.VerticalAlignment = VerticalAlignment.Center;
            sp.Children.Add(mtb);
            mJobNameMonitorTextBox = new MonitorTextBox()
            {
                IsReadOnly = true,
                Width = 450,
            };
            sp.Children.Add(mJobNameMonitorTextBox);
        }
        /// <summary>
        /// 创建属性中心区
        /// </summary>
        private void CreateCenterRow()
        {
            //分2列：左面和右面分别设置属性
            MonitorGrid mg = new MonitorGrid(1, 2);
            mg.Children.Add(CenterLeftColumn());
            mg.Children.Add(CenterRightColumn());
            mg.AutoHorizontal();
            // Placed in the stretching row 1, so the centre grows and shrinks with the control
            // while the top and bottom rows stay at 40 pixels.
            mg.SetValue(Grid.RowProperty, 1);
            mGrid.Children.Add(mg);
        }
        /// <summary>
        /// 中心区左侧设置
        /// </summary>
        private Grid CenterLeftColumn()
        {
            //把左侧分为2行，分别存基础属性和流程属性
            MonitorGrid mg = new MonitorGrid(2);
            // The 40-pixel left margin indents both bordered blocks from the control's edge.
            mg.Margin = new Thickness(40,0,0,0);
            Border top = CenterLeftTopBorder();
            mg.Children.Add(top);
            Border bottom = CenterLeftBottomBorder();
            mg.Children.Add(bottom);
            mg.AutoHorizontal();
            return mg;
        }
        /// <summary>
        /// 中心区左侧上方设置
        /// </summary>
        private Border CenterLeftTopBorder()
        {
            //三行，分别包括任务编号、流程名称和流程模块
            MonitorGrid mg = new MonitorGrid(3, 2);
            // Column 1 holds the value boxes, and a fixed 200-pixel width keeps them uniform.
            // Indexing ColumnDefinitions[1] requires the grid to have at least two columns.
            mg.ColumnDefinitions[1].Width = new GridLength(200);

            //任务编号
            MonitorTextBlock mtb = new MonitorTextBlock("任务编号：");
            mtb.VerticalAlignment = VerticalAlignment.Center;
            mtb.HorizontalAlignment = HorizontalAlignment.Right;
            mg.Children.Add(mtb);
            // Each value box is read-only and left-aligned in its cell, while its caption is
            // right-aligned, so captions and values meet at the column boundary.
            mJobNoMonitorTextBox = new MonitorTextBox()
            {
                IsReadOnly = true
            };
            mJobNoMonitorTextBox.HorizontalAlignment = HorizontalAlignment.Left;
            mg.Children.Add(mJobNoMonitorTextBox);

            //流程名称
            MonitorTextBlock mtb1 = new MonitorTextBlock("流程名称：");
            mtb1.VerticalAlignment = VerticalAlignment.Center;
            mtb1.HorizontalAlignment = HorizontalAlignment.Right;
            mg.Children.Add(mtb1);
            mFlowNameMonitorTextBox = new MonitorTextBox()
            {
                IsReadOnly = true
            };
            mFlowNameMonitorTextBox.HorizontalAlignment = HorizontalAlignment.Left;
            mg.Children.Add(mFlowNameMonitorTextBox);

            //流程模块
            MonitorTextBlock mtb2 = new MonitorTextBlock("流程模块：");
            mtb2.VerticalAlignment = VerticalAlignment.Center;
            mtb2.HorizontalAlignment = HorizontalAlignment.Right;
            mg.Children.Add(mtb2);
            mModuleMonitorTextBox = new MonitorTextBox()
            {
                IsReadOnly = true
            };
            mModuleMonitorTextBox.HorizontalAlignment = HorizontalAlignment.Left;
            mg.Children.Add(mModuleMonitorTextBox);

            mg.AutoHorizontal();
            // Wraps the block in a one-pixel frame with a 6-pixel margin. CenterLeftBottomBorder
            // builds the matching frame around the program and parameter fields.
            Border bd = new Border() { BorderThickness = new Thickness(1), Margin = new Thickness(6), BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#A5A5A5")), Child = mg };
            return bd;
        }
        /// <summary>
        /// 中心区左侧下方设置
        /// </summary>
        private Border CenterLeftBottomBorder()
        {
            MonitorGrid mg = new MonitorGrid(3, 2);
            mg.ColumnDefinitions[1].Width = new GridLength(200);

            //程序名称
            MonitorTextBlock mtb4 = new MonitorTextBlock("程序名称：");
            mtb4.VerticalAlignment = VerticalAlignment.Center;
            mtb4.HorizontalAlignment = HorizontalAlignment.Right;
            mg.Children.Add(mtb4);
            mAppNameMonitorTextBox = new MonitorTextBox()
            {
                IsReadOnly = true
            };
            mAppNameMonitorTextBox.HorizontalAlignment = HorizontalAlignment.Left;
            mg.Children.Add(mAppNameMonitorTextBox);

            //环境参数
            MonitorTextBlock mtb5 = new MonitorTextBlock("环境参数：");
            mtb5.VerticalAlignment = VerticalAlignment.Center;
            mtb5.HorizontalAlignment = HorizontalAlignment.Right;
            mg.Children.Add(mtb5);
            mEnvironmentParameterMonitorTextBox = new MonitorTextBox()
            {
                IsReadOnly = true
            };
            mEnvironmentParameterMonitorTextBox.HorizontalAlignment = HorizontalAlignment.Left;
            mg.Children.Add(mEnvironmentParameterMonitorTextBox);

            //运行参数
            MonitorTextBlock mtb6 = new MonitorTextBlock("运行参数：");
            mtb6.VerticalAlignment = VerticalAlignment.Center;
            mtb6.HorizontalAlignment = HorizontalAlignment.Right;
            mg.Children.Add(mtb6);
            // Reads mCDataJob.Para.value while the layout is being built, so mCDataJob must be
            // assigned first. LoadData later sets Text from the same value.
            mRuningParameterMonitorTextBox = new MonitorTextBox(mCDataJob.Para.value)
            {
                IsReadOnly = true
            };
            mRuningParameterMonitorTextBox.HorizontalAlignment = HorizontalAlignment.Left;
            mg.Children.Add(mRuningParameterMonitorTextBox);

            mg.AutoHorizontal();
            Border bd1 = new Border()
            {
                BorderThickness = new Thickness(1),
                Margin = new Thickness(6),
                BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#A5A5A5")),
                Child = mg
            };
            return bd1;
        }
        /// <summary>
        /// 中心区右侧属性设置
        /// </summary>
        private Grid CenterRightColumn()
        {
            // Unlike the left blocks, the right column has no frame, a fixed 120-pixel height and
            // a wider 240-pixel value column.
            MonitorGrid mg = new MonitorGrid(3, 2);
            mg.Height = 120;
            mg.ColumnDefinitions[1].Width = new GridLength(240);

            //任务类型
            MonitorTextBlock mtb7 = new MonitorTextBlock("任务类型：");
            mtb7.VerticalAlignment = VerticalAlignment.Center;
            mtb7.HorizontalAlignment = HorizontalAlignment.Right;
            mg.Children.Add(mtb7);
            mJobTypeMonitorTextBox = new MonitorTextBox()
            {
                IsReadOnly = true
            };
            mJobTypeMonitorTextBox.HorizontalAlignment = HorizontalAlignment.Left;
            mg.Children.Add(mJobTypeMonitorTextBox);

            //执行代理
            MonitorTextBlock mtb8 = new MonitorTextBlock("执行代理：");
            mtb8.VerticalAlignment = VerticalAlignment.Center;
            mtb8.HorizontalAlignment = HorizontalAlignment.Right;
            mg.Children.Add(mtb8);
            mAgentMonitorTextBox = new MonitorTextBox()
            {
                IsReadOnly = true
            };
            mAgentMonitorTextBox.HorizontalAlignment = HorizontalAlignment.Left;
            // The agent ID is written here during the build and again by LoadData, so the final
            // text comes from LoadData.
            mAgentMonitorTextBox.Text = mCDataJob.AgentID.value;
            mg.Children.Add(mAgentMonitorTextBox);

            //监控标签
            MonitorTextBlock mtb9 = new MonitorTextBlock("监控标签：");
            mtb9.VerticalAlignment = VerticalAlignment.Center;
            mtb9.HorizontalAlignment = HorizontalAlignment.Right;
            mg.Children.Add(mtb9);
            mMoniLabelMonitorTextBox = new MonitorTextBox()
            {
                IsReadOnly = true
            };
            mMoniLabelMonitorTextBox.HorizontalAlignment = HorizontalAlignment.Left;
            mg.Children.Add(mMoniLabelMonitorTextBox);

            mg.AutoHorizontal();
            return mg;
        }
        /// <summary>
        /// 创建属性底部行
        /// </summary>
        private void CreateBottomRow()
        {
            //底部行：包括任务描述和输入框
            StackPanel sp = new StackPanel()
            {
                Orientation = Orientation.Horizontal,
                Margin = new Thickness(80, 0, 0, 0)
            };
            MonitorTextBlock mtb = new MonitorTextBlock("任务描述：");
            mtb.VerticalAlignment = VerticalAlignment.Center;
            sp.Children.Add(mtb);
            mJobDescMonitorTextBox = new MonitorTextBox()
            {
                Width = 450,
                IsReadOnly = true
            };
            sp.Children.Add(mJobDescMonitorTextBox);
            // The panel goes straight into row 2 without a border, unlike the top row.
            sp.SetValue(Grid.RowProperty, 2);
            mGrid.Children.Add(sp);
        }

        //带参构造方法
        public BaseAttributeUserControl(CData_Job mCDataJob)
        {
            this.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#F0F0F0"));
            // Stored before InitContext because the builders dereference the job, so a null job
            // throws during construction.
            this.mCDataJob = mCDataJob;
            InitContext();
            // Runs after InitContext because every text box it writes is created there; calling it
            // earlier would hit null fields.
            LoadData();
        }

        /// <summary>
        /// 数据刷新
        /// </summary>
        private void LoadData()
        {
            // Copies the job's values once. LoadData is called only from the constructor, so later
            // changes to the job are not shown.
            mJobNoMonitorTextBox.Text = mCDataJob.NodeID.ToString();  //任务编号
            mJobNameMonitorTextBox.Text = mCDataJob.Name;  //JOB名称
            mFlowNameMonitorTextBox.Text = mCDataJob.FlowName; //流程名称：
            mModuleMonitorTextBox.Text = mCDataJob.ModulName; //流程模块：
            mAppNameMonitorTextBox.Text = mCDataJob.AppName; //程序名称：
            // These fields are read through .value, so ExpPara, Para, AgentID and MoniTitle must
            // be non-null on the job.
            mEnvironmentParameterMonitorTextBox.Text = mCDataJob.ExpPara.value;  //环境参数描述：
            mRuningParameterMonitorTextBox.Text = mCDataJob.Para.value;  //运行参数描述 : 
            mJobTypeMonitorTextBox.Text = mCDataJob.TypeName;  //任务类型：
            mAgentMonitorTextBox.Text = mCDataJob.AgentID.value;  //执行代理：
            mMoniLabelMonitorTextBox.Text = mCDataJob.MoniTitle.value;  //监控标签： 
            mJobDescMonitorTextBox.Text = mCDataJob.Desc;  //任务描述： 
        }
    }
}
