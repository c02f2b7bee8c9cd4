/*
 * Shows a text as a clickable Hyperlink and re-raises its click as this control's Click event,
 * bracketed by SetWait(true) and SetWait(false).
 */
using System;
using System.Windows.Controls;
using System.Windows.Documents;

namespace WELVEMEX
{
    public class UserControlLinkButton : UserControl
    {
        private string text;
        private Hyperlink mHyperlink;

        public event EventHandler Click;

        public string Text
        {
            get { return text; }
            set
            {
                text = value;
                // Null becomes empty text. The link is disabled only for the exact text "0", and
                // the old inlines are replaced by one Run holding the new text.
                if (text == null)
                {
                    text = string.Empty;
                }
                mHyperlink.IsEnabled = text != "0"; 
                mHyperlink.Inlines.Clear();
                mHyperlink.Inlines.Add(new System.Windows.Documents.Run(text));
            }
        }

        public System.Windows.Documents.Hyperlink MHyperlink
        {
            get { return mHyperlink; }
            set { mHyperlink = value; }
        }

        private void InitContext()
        {
            // The constructors assign the field directly, so the "0" disabling and the null
            // handling apply only through the Text setter.
            mHyperlink = new Hyperlink(new Run(text));
            this.Content = mHyperlink;
            mHyperlink.Click += new System.Windows.RoutedEventHandler(mHyperlink_Click);
        }

        void mHyperlink_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (Click != null)
            {
                CIRPub.CIRApplication.SetWait(true, sender);
                Click(this, EventArgs.Empty);
                CIRPub.CIRApplication.SetWait(false, sender);
            }
        }
        public UserControlLinkButton()
        {
            text = string.Empty;
            this.InitContext();
        }
        public UserControlLinkButton(string text)
        {
            this.text = text;
            this.InitContext();
        }

    }
}
