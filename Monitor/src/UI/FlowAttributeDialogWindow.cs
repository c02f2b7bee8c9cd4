/*
 * Dialog that shows one flow's attribute grid above a right-aligned exit button. Clicking the
 * button closes the window.
 */
using System.Windows;
using CIRData;

namespace Monitor.UI
{
    /// <summary>
    /// 流程属性窗口: the flow's attributes (FlowAttributeGrid), read-only, with an exit button.
    /// </summary>
    public class FlowAttributeDialogWindow : DialogWindowBase
    {
        private CData_Flow mCDataFlow;

        private void InitContext()
        {
            MonitorButton closeButton = new MonitorButton();
            closeButton.Content = "退出";
            closeButton.HorizontalAlignment = HorizontalAlignment.Right;
            closeButton.VerticalAlignment = VerticalAlignment.Center;
            closeButton.Margin = new Thickness(0, 0, 30, 0);
            closeButton.Click += closeButton_Click;

            // The two-row grid keeps its second row fixed at 40 for the button. Children are added
            // attribute grid first, then the button, and AutoHorizontal is called only after both
            // are in.
            MonitorGrid mainGrid = new MonitorGrid(2);
            mainGrid.RowDefinitions[1].Height = new GridLength(40);
            mainGrid.Children.Add(new FlowAttributeGrid(mCDataFlow));
            mainGrid.Children.Add(closeButton);
            mainGrid.AutoHorizontal();

            this.Content = mainGrid;
        }

        private void closeButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// flow.FlowName is read in the base call, so a null flow throws at once.
        /// </summary>
        public FlowAttributeDialogWindow(CData_Flow flow)
            : base(string.Format("流程属性-{0}", flow.FlowName))
        {
            // mCDataFlow must be set before InitContext, because FlowAttributeGrid is built from
            // it there.
            mCDataFlow = flow;
            Height = 440;
            Width = 600;
            InitContext();
        }
    }
}
