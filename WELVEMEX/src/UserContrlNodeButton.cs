/*
 * Hosts a NodeBoxButton in a 104x48 control that acts as a palette item: a left mouse press first
 * raises Click, then starts a copy drag-and-drop whose data is the control itself.
 */
using System;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows;

namespace WELVEMEX
{
    public class UserContrlNodeButton : UserControl
    {
        private string mText;
        private NodeBoxButton button;
        public string Text
        {
            get { return mText; }
        }
        public event EventHandler Click;
        /// <summary>
        /// Click subscribers run between SetWait(true) and SetWait(false) calls; DoDragDrop then
        /// blocks until the drag ends, and it runs even when nobody subscribes to Click.
        /// </summary>
        private void UserContrlNodeButton_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (Click != null)
            {
                CIRPub.CIRApplication.SetWait(true, sender);
                Click(this, EventArgs.Empty);
                CIRPub.CIRApplication.SetWait(false, sender);
            }
            UserContrlNodeButton uc = (UserContrlNodeButton)sender;
            System.Windows.DragDrop.DoDragDrop(uc, this, DragDropEffects.Copy);
        }
        private string mToolTip;
        public string MToolTip
        {
            get { return mToolTip; }
            set { mToolTip = value;
            // Null or empty input leaves the existing ToolTip unchanged; otherwise the trimmed
            // text is shown.
            if (!string.IsNullOrEmpty(mToolTip))
            {
                this.ToolTip = mToolTip.Trim();
            }
            }
        }
        public NodeBoxButton MNodeBoxButton
        {
            get { return button; }
        }
        public UserContrlNodeButton(System.Windows.Media.ImageSource source, string text)
        {
            button = new NodeBoxButton(source, text);
            this.Content = button;
            this.Width = 104;
            this.Height = 48;
            // A transparent brush, unlike no brush, makes the whole area hit-testable for the
            // mouse press.
            this.Background = System.Windows.Media.Brushes.Transparent;
            mText = text;
            this.MouseLeftButtonDown += new MouseButtonEventHandler(UserContrlNodeButton_MouseLeftButtonDown);
        }
    }
}
