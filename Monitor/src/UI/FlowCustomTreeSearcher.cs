/*
 * Docks the search button to the right and lets the text box fill the rest of the panel. Both the
 * button click and Enter in the box route through one method that raises Searched. The text is not
 * checked, so an empty box still raises the event.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Monitor.UI
{
    /// <summary>
    /// 流程定制树搜索框: a text box with a search button; Enter or the button raises Searched,
    /// and the owner reads Text.
    /// </summary>
    public class FlowCustomTreeSearcher : UserControl
    {
        private TextBox mTextBox = new TextBox();

        public event EventHandler Searched;

        public string Text
        {
            get { return mTextBox.Text; }
        }

        public FlowCustomTreeSearcher()
        {
            DockPanel panel = new DockPanel();
            Button button = new Button() { Content = "搜索", Margin = new Thickness(4, 0, 0, 0) };
            // The button is added before the text box. DockPanel fills its last child by default,
            // so the text box takes the remaining width.
            DockPanel.SetDock(button, Dock.Right);
            panel.Children.Add(button);
            panel.Children.Add(mTextBox);
            this.Content = panel;

            button.Click += new RoutedEventHandler(button_Click);
            mTextBox.KeyUp += new KeyEventHandler(mTextBox_KeyUp);
        }

        /// <summary>
        /// Reacts on key release, and only to Enter.
        /// </summary>
        void mTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                OnSearched();
            }
        }

        void button_Click(object sender, RoutedEventArgs e)
        {
            OnSearched();
        }

        private void OnSearched()
        {
            // Searched is null while nothing is subscribed, so the check avoids a
            // NullReferenceException.
            if (Searched != null)
            {
                Searched(this, EventArgs.Empty);
            }
        }
    }
}
