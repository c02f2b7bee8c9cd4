/*
 * Lays out a read-only form of a flow's attributes as a WPF grid and fills it from the flow given
 * to the constructor. The constructor stores the flow, InitLayout builds the rows, columns and
 * every control, and then InitData copies the flow's values into them. This order matters because
 * InitData writes to controls that InitLayout creates. Each Create method makes one label and text
 * box pair and fixes its grid cell, while InitLayout adds them to Children afterwards. Values are
 * read once, and nothing here refreshes them when the flow changes.
 */
using CIRData;
using System.Windows.Controls;
using WELVEMEX;
using System.Windows;

namespace Monitor.UI
{
    class FlowAttributeGrid : Grid
    {
        /// <summary>
        /// The text box fields are filled by InitData, and all of them are read-only.
        /// </summary>
        private MonitorTextBox textBoxFlowNo;

        private MonitorTextBox textBoxApp;

        private MonitorTextBox textBoxFlowName;

        private MonitorTextBox textBoxFlowDesc;

        private MonitorTextBox textBoxParallelLevel;

        private MonitorTextBox textBoxFlowState;

        private MonitorTextBox textBoxVarDate;

        /// <summary>
        /// Each label field pairs with a text box above; it sits in the column to the left of its
        /// box and is right-aligned.
        /// </summary>
        private MonitorTextBlock flowNoCIRTextBlock;

        private MonitorTextBlock appCIRTextBlock;

        private MonitorTextBlock flowNameCIRTextBlock;

        private MonitorTextBlock flowDescCIRTextBlock;

        private MonitorTextBlock parallelLevelCIRTextBlock;

        private MonitorTextBlock varDateCIRTextBlock;

        /// <summary>
        /// The flow shown here must not be null, since InitData dereferences it directly.
        /// </summary>
        CData_Flow mCDataFlow;//数据类

        private MonitorTextBlock flowStateCIRTextBlock;

        /// <summary>
        /// Unlike the pairs above, the sub-flow checkbox and the start module box are created and
        /// placed inline in InitLayout.
        /// </summary>
        private CIRCheckBox chkIsSubFlow;

        private CIRTextBox txtMainModul;

        private void InitLayout()
        {
            // Rows 0 and 6 are fixed 24-pixel margins, while rows 1 to 5 share the remaining
            // height equally and hold the five form lines.
            this.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(24) });
            this.RowDefinitions.Add(new RowDefinition());
            this.RowDefinitions.Add(new RowDefinition());
            this.RowDefinitions.Add(new RowDefinition());
            this.RowDefinitions.Add(new RowDefinition());
            this.RowDefinitions.Add(new RowDefinition());
            this.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(24) });

            // Columns alternate label and value: 0 and 2 are star-sized label columns that split
            // the leftover width, and 1 and 3 are fixed 180-pixel value columns.
            this.ColumnDefinitions.Add(new ColumnDefinition());
            this.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(180) });
            this.ColumnDefinitions.Add(new ColumnDefinition());
            this.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(180) });

            // These calls fill rows 1 and 2, with flow number and app on row 1 and flow name and
            // state on row 2.
            CreateFlowNo();
            CreateApp();
            CreateFlowName();
            CreateState();

            // Row 3 holds the sub-flow checkbox on the left and the start module on the right.
            CIRTextBlock txtIsSubFlow = new CIRTextBlock() { Text = "是否子流程: ", VerticalAlignment = VerticalAlignment.Center, HorizontalAlignment = HorizontalAlignment.Right };
            this.Children.Add(txtIsSubFlow);
            Grid.SetRow(txtIsSubFlow, 3);
            Grid.SetColumn(txtIsSubFlow, 0);

            // The checkbox is disabled, so it only shows IsSubFlow and cannot be toggled.
            chkIsSubFlow = new CIRCheckBox() { Margin = new Thickness(2), IsEnabled = false, VerticalAlignment = VerticalAlignment.Center };
            this.Children.Add(chkIsSubFlow);
            Grid.SetRow(chkIsSubFlow, 3);
            Grid.SetColumn(chkIsSubFlow, 1);

            CIRTextBlock txtMainModulLabel = new CIRTextBlock() { Text = "启动模块: ", VerticalAlignment = VerticalAlignment.Center, HorizontalAlignment = HorizontalAlignment.Right };
            this.Children.Add(txtMainModulLabel);
            Grid.SetRow(txtMainModulLabel, 3);
            Grid.SetColumn(txtMainModulLabel, 2);

            txtMainModul = new CIRTextBox() { IsReadOnly = true, Width = 140 };
            this.Children.Add(txtMainModul);
            Grid.SetRow(txtMainModul, 3);
            Grid.SetColumn(txtMainModul, 3);

            // Row 4 gets the parallel level and the date variable, and row 5 gets the description
            // spanning columns 1 to 3.
            CreateParalleLevel();
            CreateVarDate();
            CreateFlowDesc();

            // The Create methods only build and position controls, so they must have run before
            // these adds, or the fields would still be null.
            this.Children.Add(textBoxFlowNo);
            this.Children.Add(textBoxApp);
            this.Children.Add(textBoxFlowName);
            this.Children.Add(textBoxFlowState);
            this.Children.Add(textBoxParallelLevel);
            this.Children.Add(textBoxVarDate);
            this.Children.Add(textBoxFlowDesc);

            this.Children.Add(flowNoCIRTextBlock);
            this.Children.Add(appCIRTextBlock);
            this.Children.Add(flowNameCIRTextBlock);
            this.Children.Add(flowStateCIRTextBlock);
            this.Children.Add(parallelLevelCIRTextBlock);
            this.Children.Add(varDateCIRTextBlock);
            this.Children.Add(flowDescCIRTextBlock);
        }

        private void InitData()
        {
            // Values are copied straight from the flow, with nothing converted or checked beyond
            // calling ToString on FlowID and MaxJob.
            textBoxApp.Text = mCDataFlow.AppName;
            textBoxFlowName.Text = mCDataFlow.FlowName;
            textBoxFlowState.Text = mCDataFlow.MoniRunState;
            textBoxFlowNo.Text = mCDataFlow.FlowID.ToString();
            // MaxJob is what the form labels as the parallel level.
            textBoxParallelLevel.Text = mCDataFlow.MaxJob.ToString();
            // The date variable box shows the name held in WorkDateParaName.
            textBoxVarDate.Text = mCDataFlow.WorkDateParaName;
            textBoxFlowDesc.Text = mCDataFlow.Desc;
            chkIsSubFlow.IsChecked = mCDataFlow.IsSubFlow;
            // The start module box shows the ModulName of StartModul, so StartModul must be set on
            // the flow.
            txtMainModul.Text = mCDataFlow.StartModul.ModulName;
        }

        private void CreateFlowNo()
        {
            // Each Create method follows the same pattern: a right-aligned, vertically centred
            // label in an even column, and a read-only text box in the odd column to its right on
            // the same row.
            flowNoCIRTextBlock = new MonitorTextBlock("流程编号: ");
            flowNoCIRTextBlock.SetValue(Grid.RowProperty, 1);
            flowNoCIRTextBlock.SetValue(Grid.ColumnProperty, 0);
            flowNoCIRTextBlock.VerticalAlignment = VerticalAlignment.Center;
            flowNoCIRTextBlock.HorizontalAlignment = HorizontalAlignment.Right;

            textBoxFlowNo = new MonitorTextBox();
            textBoxFlowNo.IsReadOnly = true;
            textBoxFlowNo.SetValue(Grid.RowProperty, 1);
            textBoxFlowNo.SetValue(Grid.ColumnProperty, 1);
        }

        private void CreateApp()
        {
            appCIRTextBlock = new MonitorTextBlock("所属工程: ");
            appCIRTextBlock.SetValue(Grid.RowProperty, 1);
            appCIRTextBlock.SetValue(Grid.ColumnProperty, 2);
            appCIRTextBlock.VerticalAlignment = VerticalAlignment.Center;
            appCIRTextBlock.HorizontalAlignment = HorizontalAlignment.Right;

            textBoxApp = new MonitorTextBox();
            textBoxApp.IsReadOnly = true;
            textBoxApp.SetValue(Grid.RowProperty, 1);
            textBoxApp.SetValue(Grid.ColumnProperty, 3);
        }

        private void CreateFlowName()
        {
            flowNameCIRTextBlock = new MonitorTextBlock("流程名称: ");
            flowNameCIRTextBlock.SetValue(Grid.RowProperty, 2);
            flowNameCIRTextBlock.SetValue(Grid.ColumnProperty, 0);
            flowNameCIRTextBlock.VerticalAlignment = VerticalAlignment.Center;
            flowNameCIRTextBlock.HorizontalAlignment = HorizontalAlignment.Right;

            textBoxFlowName = new MonitorTextBox();
            textBoxFlowName.IsReadOnly = true;
            textBoxFlowName.SetValue(Grid.RowProperty, 2);
            textBoxFlowName.SetValue(Grid.ColumnProperty, 1);
        }

        private void CreateState()
        {
            flowStateCIRTextBlock = new MonitorTextBlock("流程状态: ");
            flowStateCIRTextBlock.SetValue(Grid.RowProperty, 2);
            flowStateCIRTextBlock.SetValue(Grid.ColumnProperty, 2);
            flowStateCIRTextBlock.VerticalAlignment = VerticalAlignment.Center;
            flowStateCIRTextBlock.HorizontalAlignment = HorizontalAlignment.Right;

            textBoxFlowState = new MonitorTextBox();
            textBoxFlowState.IsReadOnly = true;
            textBoxFlowState.SetValue(Grid.RowProperty, 2);
            textBoxFlowState.SetValue(Grid.ColumnProperty, 3);
        }

        private void CreateParalleLevel()
        {
            parallelLevelCIRTextBlock = new MonitorTextBlock("并行度: ");
            parallelLevelCIRTextBlock.SetValue(Grid.RowProperty, 4);
            parallelLevelCIRTextBlock.SetValue(Grid.ColumnProperty, 0);
            parallelLevelCIRTextBlock.VerticalAlignment = VerticalAlignment.Center;
            parallelLevelCIRTextBlock.HorizontalAlignment = HorizontalAlignment.Right;

            textBoxParallelLevel = new MonitorTextBox();
            textBoxParallelLevel.IsReadOnly = true;
            textBoxParallelLevel.SetValue(Grid.RowProperty, 4);
            textBoxParallelLevel.SetValue(Grid.ColumnProperty, 1);
        }

        private void CreateVarDate()
        {
            varDateCIRTextBlock = new MonitorTextBlock("日期变量: ");
            varDateCIRTextBlock.SetValue(Grid.RowProperty, 4);
            varDateCIRTextBlock.SetValue(Grid.ColumnProperty, 2);
            varDateCIRTextBlock.VerticalAlignment = VerticalAlignment.Center;
            varDateCIRTextBlock.HorizontalAlignment = HorizontalAlignment.Right;

            textBoxVarDate = new MonitorTextBox();
            textBoxVarDate.IsReadOnly = true;
            textBoxVarDate.SetValue(Grid.RowProperty, 4);
            textBoxVarDate.SetValue(Grid.ColumnProperty, 3);
        }

        private void CreateFlowDesc()
        {
            flowDescCIRTextBlock = new MonitorTextBlock("流程备注: ");
            flowDescCIRTextBlock.SetValue(Grid.RowProperty, 5);
            flowDescCIRTextBlock.SetValue(Grid.ColumnProperty, 0);
            flowDescCIRTextBlock.VerticalAlignment = VerticalAlignment.Center;
            flowDescCIRTextBlock.HorizontalAlignment = HorizontalAlignment.Right;

            // The description box spans columns 1 to 3 and has a fixed width of 406 instead of
            // filling its cell.
            textBoxFlowDesc = new MonitorTextBox() { IsReadOnly = true, Width = 406 };
            textBoxFlowDesc.SetValue(Grid.RowProperty, 5);
            textBoxFlowDesc.SetValue(Grid.ColumnProperty, 1);
            textBoxFlowDesc.SetValue(Grid.ColumnSpanProperty, 3);
        }

        public FlowAttributeGrid(CData_Flow _mCData_Flow)
        {
            // The flow is stored first because InitData reads it, and InitLayout must run before
            // InitData so the controls exist.
            mCDataFlow = _mCData_Flow;
            this.InitLayout();
            this.InitData();
        }
    }
}
