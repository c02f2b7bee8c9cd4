/*
 * User control that shows a Hyperlink inside a TextBlock and keeps the link's text in step with
 * the Text property. Both constructors store the text first, and then InitContext builds the
 * hyperlink from it.
 */
using System.Windows;
using System.Windows.Documents;

namespace Monitor.UI
{
    public class MonitorHyperlink : System.Windows.Controls.UserControl
    {
        private string text;
        public string Text
        {
            get
            {
                return text;
            }
            set
            {
                text = value;
                // Setting Text replaces all inlines with a single Run, so any other inline content
                // in the hyperlink is dropped.
                mHyperlink.Inlines.Clear();
                mHyperlink.Inlines.Add(new Run(text));
            }
        }

        private Hyperlink mHyperlink;
        public Hyperlink MHyperlink
        {
            get { return mHyperlink; }
            set { mHyperlink = value; }
        }

        private void InitContext()
        {
            mHyperlink = new Hyperlink(new Run(text));
            this.Content = new System.Windows.Controls.TextBlock(mHyperlink);
        }

        public MonitorHyperlink()
        {
            text = string.Empty;
            InitContext();
        }

        public MonitorHyperlink(string text)
        {
            this.text = text;
            InitContext();
        }
    }
}
