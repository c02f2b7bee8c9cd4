/*
 * MoniTitle monitor page filtered by application and flow. A two-row grid holds a 40-unit row with
 * application and flow combo boxes, and below it a MoniTitleMoniPage that lists jobs. Picking an
 * application sets AppName and rebinds the flow box to that application's flows; picking a flow
 * sets FlowName. Refresh runs the base refresh and then passes the job list to the inner page.
 */
using System.Collections.Generic;
using System.Linq;
using CIRData;
using System.Windows;
using WELVEMEX;
using CIRResources;
using System.Windows.Media;
using CIRComm;
using CIRPub;
using System.Data;
using WPF.MDI;
using System.Windows.Controls;


namespace Monitor.UI
{
    /// <summary>
    /// 按标识监控页面 Mdi子页面的一种  PageType:EMoniWindowsType.MoniTitle
    /// </summary>
    public class UserControlMoniTitleMoni : MoniWindowBase
    {
        private MoniTitleMoniPage mMoniTitleMoniPage;

        private Grid mContentGrid = new Grid();
        private StackPanel mStackPanel;
        private MonitorComboBox appComboBox;
        private MonitorComboBox flowComboBox;

        public override void Refresh()
        {
            base.Refresh();
            // This line must follow base.Refresh so that the inner page receives mJobList as it
            // stands after the base refresh.
            mMoniTitleMoniPage.JobListSource = mJobList;
        }

        public override string AppName
        {
            get
            {
                return base.AppName;
            }
            set
            {
                // Setting AppName from outside also moves the combo selection; the selection
                // handler writes base.AppName rather than this property, so it never re-enters
                // this setter.
                appComboBox.CurrentItem = value;
                base.AppName = value;
            }
        }

        public override string FlowName
        {
            get
            {
                return base.FlowName;
            }
            set
            {
                flowComboBox.CurrentItem = value;
                base.FlowName = value;
            }
        }

        public override object SelectItem
        {
            get
            {
                // The selection comes from the inner job page, not from the combo boxes.
                return mMoniTitleMoniPage.SelectData;
            }
        }

        public override void OnTotalPanelClick()
        {
            //打开任务监控
            Commands.CMDNewPageJobMoniFromTotalPanel.Run();
        }

        private void appComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            base.AppName = appComboBox.CurrentItem;

            // Keeps every flow in the global data whose AppName matches the chosen text exactly,
            // then rebinds the flow box on FlowName.
            List<CData_Flow> datasource = Global.CIRData.GetAllCData_Flow().Where(c => c.AppName == appComboBox.CurrentItem).ToList();
            flowComboBox.DataBindWithAll(datasource, "FlowName");
        }

        private void flowComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            base.FlowName = flowComboBox.CurrentItem;
        }

        /// <summary>
        /// 下拉列表数据绑定
        /// </summary>
        private void ComboBoxBind()
        {
            List<CData_App> datasource = Global.CIRData.GetAllCData_App();
            appComboBox.DataBindWithAll(datasource, "AppName");
        }

        private void InitLayout()
        {
            // MoniPage is set to the grid before the grid is filled; the children added afterwards
            // still appear because the same grid instance is shared.
            this.MoniPage = mContentGrid;

            mContentGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(40) });
            mStackPanel = new StackPanel() { Orientation = Orientation.Horizontal, Margin = new Thickness(20, 10, 4, 4) };
            mStackPanel.SetValue(Grid.RowProperty, 0);
            mContentGrid.Children.Add(mStackPanel);

            MonitorTextBlock appName = new MonitorTextBlock("工程名称:") { VerticalAlignment = VerticalAlignment.Center, FontFamily = new FontFamily("宋体") };
            mStackPanel.Children.Add(appName);
            appComboBox = new MonitorComboBox() { Margin = new Thickness(4, 0, 12, 0), FontFamily = new FontFamily("宋体") };
            mStackPanel.Children.Add(appComboBox);

            MonitorTextBlock flowName = new MonitorTextBlock("流程名称:") { VerticalAlignment = VerticalAlignment.Center, FontFamily = new FontFamily("宋体") };
            mStackPanel.Children.Add(flowName);
            flowComboBox = new MonitorComboBox() { Margin = new Thickness(4, 0, 4, 0), FontFamily = new FontFamily("宋体") };
            mStackPanel.Children.Add(flowComboBox);

            // The second row uses the default star height, so the job page takes all the space
            // left below the 40-unit filter row.
            mContentGrid.RowDefinitions.Add(new RowDefinition() { });
            mMoniTitleMoniPage = new MoniTitleMoniPage();
            mMoniTitleMoniPage.SetValue(Grid.RowProperty, 1);
            mContentGrid.Children.Add(mMoniTitleMoniPage);
        }

        public UserControlMoniTitleMoni()
            : base(EMoniWindowsType.MoniTitle, Global.CIRData)
        {
            MToolBar.AddCMDButton(Commands.CMDNewPageModulMoni, ECommonICON.BMModuleMonitor, "模块监控");
            MToolBar.AddCMDButton(Commands.CMDNewPageJobMoniFromCurrentItem, ECommonICON.BMJobMonitor, "任务监控");
            InitLayout();
            // The handlers are attached after InitLayout, which creates the combo boxes; attaching
            // them earlier would hit null fields.
            appComboBox.SelectionChanged += new SelectionChangedEventHandler(appComboBox_SelectionChanged);
            flowComboBox.SelectionChanged += new SelectionChangedEventHandler(flowComboBox_SelectionChanged);
            // Only the application box is bound here; the flow box is filled once an application
            // is selected.
            ComboBoxBind();
            Refresh();
        }
    }
}
