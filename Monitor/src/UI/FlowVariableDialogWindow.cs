/*
 * Dialog that lists variables in two tabs: platform-wide globals, and the private variables of the
 * flow passed to the constructor. The constructor sizes the window to 720 by 440 and then builds
 * the whole visual tree in code. That tree is a border holding a two-row grid, with the tab
 * control and an exit button that closes the dialog. The private-variable tab starts selected, so
 * the dialog opens on the given flow's variables.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using CIRData;
using Monitor.Control;
using WPF.MDI;
using CIRResources;
using WELVEMEX;
using System.Windows.Media.Animation;
using System.Windows.Media;

namespace Monitor.UI
{
    public class FlowVariableDialogWindow : DialogWindowBase
    {
        private Border mBorder;
        private MonitorButton mCloseMonitorButton;
        CIRTabControlTop mTabControl;
        CIRTabItemTop mGlobalVariableTabItem;
        CIRTabItemTop mPrivateVariableTabItem;
        UserControlGlobalVariable mUserControlGlobalVariable;
        UserControlPrivateVariable mUserControlPrivateVariable;
        CData_Flow mCDataFlow;
        private void InitContext()
        {
            mBorder = new Border();
            mBorder.BorderThickness = new Thickness(0);
            mBorder.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#A5A5A5"));
            mBorder.Margin = new Thickness(0);

            mUserControlGlobalVariable = new UserControlGlobalVariable();
            mUserControlPrivateVariable = new UserControlPrivateVariable(mCDataFlow);
            mGlobalVariableTabItem = new CIRTabItemTop();
            mGlobalVariableTabItem.Header = "平台全局变量";
            mGlobalVariableTabItem.Content = mUserControlGlobalVariable;
            mPrivateVariableTabItem = new CIRTabItemTop();
            mPrivateVariableTabItem.Header = "流程私有变量";
            mPrivateVariableTabItem.Content = mUserControlPrivateVariable;
            mPrivateVariableTabItem.IsSelected = true;

            mTabControl = new CIRTabControlTop();
            mTabControl.Items.Add(mGlobalVariableTabItem);
            mTabControl.Items.Add(mPrivateVariableTabItem);
            mTabControl.TabStripPlacement = Dock.Top;
            mTabControl.Margin = new Thickness(0);


            mCloseMonitorButton = new MonitorButton();
            mCloseMonitorButton.Content = "退出";
            mCloseMonitorButton.HorizontalAlignment = HorizontalAlignment.Right;
            mCloseMonitorButton.VerticalAlignment = VerticalAlignment.Center;
            mCloseMonitorButton.Margin = new Thickness(0, 0, 30, 0);
            mCloseMonitorButton.Click += mCloseButton_Click;

            MonitorGrid mainGrid = new MonitorGrid(2);
            // Row 1 is fixed at 40 units as the strip for the exit button; row 0 keeps whatever
            // sizing MonitorGrid gives it, for the tab control.
            mainGrid.RowDefinitions[1].Height = new GridLength(40);
            mainGrid.Children.Add(mTabControl);
            mainGrid.Children.Add(mCloseMonitorButton);
            mainGrid.AutoHorizontal();

            mBorder.Child = mainGrid;

            this.Content = mBorder;
        }

        private void mCloseButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        public FlowVariableDialogWindow(CData_Flow _mCDataFlow)
            : base("变量查询窗口")
        {
            // The flow must be stored before InitContext runs, because InitContext hands
            // mCDataFlow to UserControlPrivateVariable; swapping these lines would give that
            // control null, so it would open with no app selected and an empty grid.
            mCDataFlow = _mCDataFlow;
            Height = 440;
            Width = 720;
            InitContext();
        }
    }
}
