/*
 * Module-monitoring page. Its toolbar holds command buttons, a header row holds an application
 * combo box and a flow combo box, and a ModulMoniPage grid sits beneath them. Choosing an
 * application stores the name and rebinds the flow combo box to that application's flows. Choosing
 * a flow stores the flow name. Refresh runs the base refresh and then passes the base job list to
 * the grid, which recounts. The constructor builds the layout first, attaches the combo box
 * handlers, binds the application list and finally refreshes.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using CIRResources;
using WELVEMEX;
using CIRData;
using WPF.MDI;
using Monitor.Control;

namespace Monitor.UI
{
    /// <summary>
    /// 模块监控页面
    /// </summary>
    public class UserControlModulMoni : MoniWindowBase
    {
        #region fild
        /// <summary>
        /// Installed as MoniPage by InitLayout. Row 0 holds the filters and row 1 holds the grid.
        /// </summary>
        private Grid mContentGrid = new Grid();
        private ModulMoniPage mModulMoniPage;

        #endregion

        public UserControlModulMoni()
            : base(EMoniWindowsType.MoniModul, Global.CIRData)
        {
            MToolBar.AddCMDButton(Commands.CMDNewPageGraphMoni, ECommonICON.BMRelationMonitor, "图形监控");
            MToolBar.AddChild(new UserControlSeparator());
            MToolBar.AddCMDButton(Commands.CMDNewPageMoniTitleMoni, ECommonICON.BMMoniTitleMonitor, "标签监控");
            MToolBar.AddCMDButton(Commands.CMDNewPageJobMoniFromCurrentItem, ECommonICON.BMJobMonitor, "任务监控");
            MToolBar.AddChild(new UserControlSeparator());
            MToolBar.AddCMDButton(Commands.CMDShowModulCodeFromMoniPage, ECommonICON.BMModulCode, "模块代码");
            
            // Must come before the handler subscriptions, because it creates both combo boxes and
            // mModulMoniPage.
            InitLayout();
            appComboBox.SelectionChanged += new SelectionChangedEventHandler(appComboBox_SelectionChanged);
            flowComboBox.SelectionChanged += new SelectionChangedEventHandler(flowComboBox_SelectionChanged);

            // Binding happens after the handlers are attached, so any selection change raised
            // during binding is handled.
            ComboBoxBind();

            // Needs mModulMoniPage, which InitLayout creates.
            Refresh();
        }

        public override void Refresh()
        {
            base.Refresh();
            // Assigning JobListSource makes the grid regroup and redraw from mJobList.
            mModulMoniPage.JobListSource = this.mJobList;
        }

        public override string AppName
        {
            get
            {
                return base.AppName;
            }
            set
            {
                // The combo box is updated as well as the stored name, so the two agree when the
                // name is set from code.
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
                // Same pattern as AppName, for the flow combo box.
                flowComboBox.CurrentItem = value;
                base.FlowName = value;
            }
        }

        /// <summary>
        /// 获取选择模块的Data实体或子节点监控的实体
        /// </summary>
        public override object SelectItem
        {
            get
            {
                // Null when no grid row is selected.
                return mModulMoniPage.SelectData;
            }
        }

        /// <summary>
        /// 点折总面板, 创建任务监控
        /// </summary>
        public override void OnTotalPanelClick()
        {
            Commands.CMDNewPageJobMoniFromTotalPanel.Run();
        }

        #region Layout Code
        StackPanel mStackPanel;
        MonitorComboBox appComboBox;
        MonitorComboBox flowComboBox;
        private void appComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Assigns through base, so the overriding setter, which writes back to appComboBox, is
            // not re-entered.
            base.AppName = appComboBox.CurrentItem;
            // Only flows whose AppName equals the chosen application are offered. This rebuilds
            // the flow list on every application change.
            flowComboBox.DataBindWithAll<CData_Flow>((from c in Global.CIRData.GetAllCData_Flow()
                                               where c.AppName == appComboBox.CurrentItem
                                               select c).ToList(), "FlowName");
        }

        private void flowComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Writes through base for the same reason as the application handler.
            base.FlowName = flowComboBox.CurrentItem;
        }

        private void ComboBoxBind()
        {
            var appList = Global.CIRData.GetAllCData_App();
            appComboBox.DataBindWithAll<CData_App>(appList, "AppName");
        }

        private void InitLayout()
        {
            MoniPage = mContentGrid;

            // A fixed 40-pixel header row for the application and flow filters.
            mContentGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(40) });
            mStackPanel = new StackPanel() { Orientation = Orientation.Horizontal, Margin = new Thickness(20, 10, 4, 4) };
            mStackPanel.SetValue(Grid.RowProperty, 0);
            mContentGrid.Children.Add(mStackPanel);
            MonitorTextBlock appLabel = new MonitorTextBlock("工程名称:") { VerticalAlignment = VerticalAlignment.Center, FontFamily = new FontFamily("宋体") };
            mStackPanel.Children.Add(appLabel);
            appComboBox = new MonitorComboBox() { Margin = new Thickness(4, 0, 12, 0), IsReadOnly = true, FontFamily = new FontFamily("宋体") };
            mStackPanel.Children.Add(appComboBox);
            MonitorTextBlock flowLabel = new MonitorTextBlock("流程名称:") { VerticalAlignment = VerticalAlignment.Center, FontFamily = new FontFamily("宋体") };
            mStackPanel.Children.Add(flowLabel);
            flowComboBox = new MonitorComboBox() { Margin = new Thickness(4, 0, 4, 0), IsReadOnly = true, FontFamily = new FontFamily("宋体") };
            mStackPanel.Children.Add(flowComboBox);

            // A star-sized row that fills the remaining height with the grid.
            mContentGrid.RowDefinitions.Add(new RowDefinition());           //Moni page
            mModulMoniPage = new ModulMoniPage();
            mModulMoniPage.SetValue(Grid.RowProperty, 1);
            mContentGrid.Children.Add(mModulMoniPage);
        }

        #endregion
    }
}
