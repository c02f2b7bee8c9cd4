/*
 * Lets the user pick an app and one of its flows from two combo boxes, and shows that flow's
 * FlowPara list in a read-only grid. The constructor preselects the app and flow of the given
 * CData_Flow and binds the grid to it at once. Afterwards, changing the app rebinds the flow list,
 * and changing the flow only records it in mCDataFlow. The grid updates only when Query is
 * clicked.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using CIRData;
using WELVEMEX;
using System.Windows.Media.Animation;

namespace Monitor.UI
{
    /// <summary>
    /// UserControlPrivateVariable.xaml 的交互逻辑
    /// </summary>
    public partial class UserControlPrivateVariable : UserControl
    {
        CData_Flow  mCDataFlow;
        public UserControlPrivateVariable( CData_Flow _mCDataFlow)
        {
            this.InitializeComponent();
            mCDataFlow = _mCDataFlow;
            dataGrid.IsReadOnly = true;
            comboBoxAppBind();
            if (mCDataFlow != null)
            {
                comboBoxApp.SelectedValue = mCDataFlow.AppName;
            }
            // Apps are matched by AppName, which is both display and value path; if none matches,
            // SelectedItem is null and comboBoxFlowBind returns without loading any flows.
            comboBoxFlowBind(comboBoxApp.SelectedItem as CData_App);
            if (mCDataFlow != null)
            {
                comboBoxFlow.SelectedValue = mCDataFlow.FlowName;
            }
            // The grid shows the passed flow's parameters even when the combos found no matching
            // app or flow.
            dataGridDatBind(mCDataFlow);
            // Handlers are attached only after the initial selections, so the SelectedValue
            // assignments above do not run them.
            comboBoxApp.SelectionChanged += new SelectionChangedEventHandler(comboBoxApp_SelectionChanged);
            comboBoxFlow.SelectionChanged += new SelectionChangedEventHandler(comboBoxFlow_SelectionChanged);
        }

        void comboBoxFlow_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            MonitorComboBox comboBox = sender as MonitorComboBox;
            CData_Flow data = comboBox.SelectedItem as CData_Flow;
            // Any change that leaves no flow selected sets mCDataFlow to null, after which Query
            // empties the grid.
            mCDataFlow = data;
        }

        void comboBoxApp_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            MonitorComboBox comboBox = sender as MonitorComboBox;
            CData_App data = comboBox.SelectedItem as CData_App;
            if (data == null)
            {
                return;
            }
            else 
            {
                // The flow list is reloaded for the new app with nothing selected.
                comboBoxFlowBind(data);             
            }
           
        }

        //查询
        private void buttonQuery_Click(object sender, RoutedEventArgs e)
        {
            
            dataGridDatBind(mCDataFlow);
        }
        /// <summary>
        /// 工程绑定
        /// </summary>
        private void comboBoxAppBind() 
        {
            // ItemsSource is cleared before Items.Clear because WPF rejects direct changes to
            // Items while an ItemsSource is set.
            comboBoxApp.ItemsSource = null;
            comboBoxApp.Items.Clear();
            comboBoxApp.ItemsSource = Global.CIRData.DataContainer_App.Open();
            comboBoxApp.DisplayMemberPath = "AppName";
            comboBoxApp.SelectedValuePath = "AppName";
            comboBoxApp.SelectedIndex = -1; //设置默认值为空值
        }
        /// <summary>
        ///流程绑定
        /// </summary>
        private void comboBoxFlowBind(CData_App app) 
        {
            // A null app leaves the flow combo holding its previous items.
            if (app == null)
            {
                return;
            }
            comboBoxFlow.ItemsSource = null;
            comboBoxFlow.Items.Clear();       
            comboBoxFlow.ItemsSource = app.DataContainer_Flow.Open();
            comboBoxFlow.DisplayMemberPath = "FlowName";
            comboBoxFlow.SelectedValuePath = "FlowName";
            comboBoxFlow.SelectedIndex = -1; //设置默认值为空值                  
        }
        private void dataGridDatBind(CData_Flow flow) 
        {          
            dataGrid.ItemsSource = null;
            // The grid is cleared first, so a null flow, or one without a FlowPara container,
            // leaves it empty rather than showing the old list.
            if (flow == null || flow.DataContainer_FlowPara == null)
            {
                return;
            }
            dataGrid.ItemsSource = flow.DataContainer_FlowPara.List;
                     
        }
       
    }
}
