/*
 * Presents a flow monitor window: a toolbar of monitoring commands sits above a grid that holds an
 * app-name combo box in a 40-pixel row and a FlowMoniPage filling the rest. Choosing an app in the
 * combo box sets the base AppName. Refresh passes the base class's job list to the page, whose
 * JobListSource setter repaginates at once. The constructor adds the toolbar buttons, builds the
 * layout, wires the combo box, binds it to all apps and then refreshes. This order matters because
 * Refresh and the AppName setter use controls that InitLayout creates.
 */
using System.Collections.Generic;
using System.Drawing;
using CIRData;
using WPF.MDI;
using System.Windows.Controls;
using System.Windows;
using WELVEMEX;

namespace Monitor.UI
{
    public class UserControlFlowMoni : MoniWindowBase
    {
        FlowMoniPage mFlowMoniPage;
        Grid mContentGrid = new Grid();
        StackPanel mStackPanel;
        MonitorComboBox appComboBox;


        public override void Refresh()
        {
            base.Refresh();

            // Setting JobListSource triggers the page's pager refresh, so each window Refresh also
            // rebuilds the page's rows.
            mFlowMoniPage.JobListSource = mJobList;
        }

        public override string AppName
        {
            set
            {
                appComboBox.CurrentItem = value;
                base.AppName = value;
            }
            get
            {
                return base.AppName;
            }
        }

        public override object SelectItem
        {
            get
            {
                // Exposes the flow page's current selection as this window's selected item.
                return this.mFlowMoniPage.SelectData;
            }
        }

        public override void OnTotalPanelClick()
        {
            Commands.CMDNewPageJobMoniFromTotalPanel.Run();
        }

        void appComboBox_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Writes base.AppName rather than this.AppName, so the selection is not pushed back
            // into the combo box that raised the event.
            base.AppName = appComboBox.CurrentItem;
        }

        void InitLayout()
        {
            // Row 0 holds the label and combo box; row 1, with the default star height, takes the
            // remaining space for the page.
            this.MoniPage = mContentGrid;
            mContentGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(40) });

            mStackPanel = new StackPanel() 
            { 
                Orientation = System.Windows.Controls.Orientation.Horizontal , 
                Margin = new Thickness(20,10,0,0)
            };
            mStackPanel.SetValue(Grid.RowProperty, 0);
            mContentGrid.Children.Add(mStackPanel);

            MonitorTextBlock textBlock = new MonitorTextBlock("工程名称:")
            {
                VerticalAlignment = System.Windows.VerticalAlignment.Center,
                FontFamily = new System.Windows.Media.FontFamily("宋体")
            };
            mStackPanel.Children.Add(textBlock);

            appComboBox = new MonitorComboBox() 
            { 
                Margin = new Thickness(4,0,0,0),
                FontFamily = new System.Windows.Media.FontFamily("宋体")
            };
            mStackPanel.Children.Add(appComboBox);

            mContentGrid.RowDefinitions.Add(new RowDefinition());

            mFlowMoniPage = new FlowMoniPage();
            mFlowMoniPage.SetValue(Grid.RowProperty, 1);
            mContentGrid.Children.Add(mFlowMoniPage);
        }

        void ComboBoxBind()
        {
            List<CData_App> appList = Global.CIRData.GetAllCData_App();
            // Binds every app from Global.CIRData, using the AppName property of each item.
            appComboBox.DataBindWithAll<CData_App>(appList, "AppName");
        }

        public UserControlFlowMoni() : base(EMoniWindowsType.MoniFlow, Global.CIRData)
        {
            this.MToolBar.AddCMDButton(Commands.CMDNewPageGraphMoni, CIRResources.ECommonICON.BMRelationMonitor, "图形监控");
            this.MToolBar.AddChild(new UserControlSeparator());

            this.MToolBar.AddCMDButton(Commands.CMDNewPageModulMoni, CIRResources.ECommonICON.BMModuleMonitor, "模块监控");
            this.MToolBar.AddCMDButton(Commands.CMDNewPageMoniTitleMoni, CIRResources.ECommonICON.BMMoniTitleMonitor, "标签监控");
            this.MToolBar.AddCMDButton(Commands.CMDNewPageJobMoniFromCurrentItem, CIRResources.ECommonICON.BMJobMonitor, "任务监控");
            this.MToolBar.AddChild(new UserControlSeparator());

            this.MToolBar.AddCMDButton(Commands.CMDShowFlowVariableFromMoniPage, CIRResources.ECommonICON.BMFlowVariable, "流程变量");
            this.MToolBar.AddCMDButton(Commands.CMDShowFlowAttributeFromMoniPage, CIRResources.ECommonICON.BMFlowAttribute, "流程属性");

            InitLayout();

            this.appComboBox.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(appComboBox_SelectionChanged);

            ComboBoxBind();
            
            Refresh();
        }
    }
}
