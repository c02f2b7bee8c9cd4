/*
 * Pairs a MonitorTextBlock label with a MonitorTextBox in a horizontal StackPanel, exposing the
 * label as Title and the input as Text. Both child controls are created at field initialization.
 * That lets the constructors set Title and Text before InitContext adds the controls to Children.
 */
using System.Windows;
using System.Windows.Controls;

namespace Monitor.UI
{
    /// <summary>
    /// 用于语言资源和文本框的组合
    /// </summary>
    public class MonitorTextBoxBlock : StackPanel
    {
        private MonitorTextBlock mMonitorTextBlock = new MonitorTextBlock();
        private MonitorTextBox mMonitorTextBox = new MonitorTextBox();

        public string Title
        {
            get { return mMonitorTextBlock.Text; }
            set { mMonitorTextBlock.Text = value; }
        }  

        public string Text
        {
            get { return mMonitorTextBox.Text; }
            set { mMonitorTextBox.Text = value; }
        }

        /// <summary>
        /// The label is added first, so it appears to the left of the text box.
        /// </summary>
        private void InitContext()
        {
            Orientation = Orientation.Horizontal;
            Children.Add(mMonitorTextBlock);
            Children.Add(mMonitorTextBox);
        }

        public MonitorTextBoxBlock()
        {
            this.InitContext();
        }

        public MonitorTextBoxBlock(string _title)
        {
            Title = _title;
            this.InitContext();
        }

        /// <summary>
        /// Setting the properties before InitContext works because they write straight to the
        /// already built child controls.
        /// </summary>
        public MonitorTextBoxBlock(string _title, string _text)
        {
            Title = _title;
            Text = _text;
            this.InitContext();
        }
 
    }
}
