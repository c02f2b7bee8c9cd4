/*
 * Shows the compile messages of one compile run in a read-only text box, under a flow-filter combo
 * box, with both controls built in code. Messages arrive in two ways. The AddCompileInfo event
 * appends each new message that passes the filter as it is reported. A change of combo selection
 * rebuilds the whole text from MCompileInfo.mInfoList. Other code fills the combo's items through
 * the ComboBox property; this class only clears them.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using CIRData;

namespace Designer
{
    /// <summary>
    /// The compile-output pane's content: the messages of CIRData.MCompileInfo, filtered by the
    /// combo box ("全部" or one flow name).
    /// </summary>
    public class UserControlFlowCompileInfo : UserControl
    {
        private ComboBox mComboBox = new ComboBox();
        private TextBox mTextBox = new TextBox();

        public ComboBox ComboBox
        {
            get { return mComboBox; }
        }

        /// <summary>
        /// True starts a new compile: the output and the flow filter are emptied. False ends it
        /// and shows all messages.
        /// </summary>
        public bool IsCompileBegin
        {
            set
            {
                if (value)
                {
                    // Clearing the items drops the selection, which raises SelectionChanged and
                    // refills the text with every stored message. The Clear on the next line must
                    // come after it to leave the box empty.
                    mComboBox.Items.Clear();
                    mTextBox.Clear();
                }
                else if (mComboBox.Items.Count > 0)
                {
                    // If index 0 is already selected, WPF raises no SelectionChanged and the text
                    // is not rebuilt.
                    mComboBox.SelectedIndex = 0;
                }
            }
        }

        public UserControlFlowCompileInfo()
        {
            Grid grid = new Grid();
            grid.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition());

            mComboBox.Width = 200;
            mComboBox.HorizontalAlignment = HorizontalAlignment.Left;
            mComboBox.Margin = new Thickness(2);
            mComboBox.SetValue(Grid.RowProperty, 0);
            mComboBox.SelectionChanged += new SelectionChangedEventHandler(mComboBox_SelectionChanged);

            mTextBox.IsReadOnly = true;
            mTextBox.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
            mTextBox.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
            mTextBox.SetValue(Grid.RowProperty, 1);

            grid.Children.Add(mComboBox);
            grid.Children.Add(mTextBox);
            this.Content = grid;

            Global.CIRData.MCompileInfo.AddCompileInfo += new EventHandler(MCompileInfo_AddCompileInfo);
        }

        /// <summary>
        /// The selected flow name, or null when all messages are shown.
        /// </summary>
        private string Filter
        {
            get
            {
                // Index -1 (nothing selected) and index 0 (the 全部 entry) both mean no filter.
                if (mComboBox.SelectedIndex <= 0)
                    return null;
                return mComboBox.SelectedItem as string;
            }
        }

        void MCompileInfo_AddCompileInfo(object sender, EventArgs e)
        {
            EventAddCompileInfoArgs args = e as EventAddCompileInfoArgs;
            if (args == null)
                return;
            // A message passes when no filter is set or when its flow name equals the selected
            // item exactly.
            if (Filter == null || Filter == args.flowname)
            {
                mTextBox.AppendText(args.msg + "\r\n");
                mTextBox.ScrollToEnd();
            }
        }

        void mComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            mTextBox.Clear();
            string filter = Filter;
            foreach (FlowCompileInfo info in Global.CIRData.MCompileInfo.mInfoList)
            {
                if (filter == null || filter == info.flowname)
                {
                    mTextBox.AppendText(info.msg + "\r\n");
                }
            }
            mTextBox.ScrollToEnd();
        }
    }
}
