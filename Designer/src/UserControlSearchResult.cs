using System.Windows.Controls;

namespace Designer
{
    /// <summary>
    /// The search-result pane's content: a read-only text list, one line per result.
    /// </summary>
    public class UserControlSearchResult : UserControl
    {
        private TextBox mTextBox = new TextBox();

        public UserControlSearchResult()
        {
            mTextBox.IsReadOnly = true;
            mTextBox.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
            mTextBox.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
            this.Content = mTextBox;
        }

        public void AddString(string s)
        {
            mTextBox.AppendText(s + "\r\n");
            mTextBox.ScrollToEnd();
        }
    }
}
