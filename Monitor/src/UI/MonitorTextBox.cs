/*
 * MonitorTextBox gives itself a fixed size of 140 by 22, turns a null initial text into empty, and
 * shows its current text as a tooltip when the mouse enters. MonitorTextBlock only sets its text.
 */
using System.Windows.Input;
using WELVEMEX;
using WPF.MDI;

namespace Monitor.UI
{
    public class MonitorTextBox : CIRTextBox
    {

        public MonitorTextBox()
        {
            InitContext(string.Empty);
        }

        public MonitorTextBox(string text)
        {
            InitContext(text);
        }

        private void InitContext(string text)
        {
            if(text == null)
            {
                text = string.Empty;
            }
            this.Height = 22;
            this.Width = 140;
            this.Text = text;

            this.MouseEnter += new MouseEventHandler(MonitorTextBox_MouseEnter);
        }

        private void MonitorTextBox_MouseEnter(object sender, MouseEventArgs e)
        {
            // Empty text leaves the tooltip as it was, so a tooltip set earlier stays after the
            // text is cleared.
            if (!string.IsNullOrEmpty(this.Text))
            {
                this.ToolTip = Text;
            }
        }
    }


    public class MonitorTextBlock : CIRTextBlock
    {
        public MonitorTextBlock()
        {
            InitContext(string.Empty);
        }

        public MonitorTextBlock(string text)
        {
            InitContext(text);
        }

        private void InitContext(string text)
        {
            // Unlike MonitorTextBox, null is not replaced and no size or tooltip is set.
            this.Text = text;
        }
    }
}
