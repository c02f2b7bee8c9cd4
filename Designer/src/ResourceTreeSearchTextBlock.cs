/*
 * Adds a hint text and Enter-to-search to a toolbar text box for the resource tree. While IsPrompt
 * is set, the box shows a gray italic hint as its text. Gaining focus clears the hint, and losing
 * focus with empty text restores it. Pressing Enter with non-empty text that is not the hint asks
 * the resource tree to search for that text.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using WELVEMEX;

namespace Designer
{
    /// <summary>
    /// 资源树查询文本框
    /// </summary>
    public class ResourceTreeSearchTextBlock :CIRToolBarTextBox
    {
        #region 属性

        /// <summary>
        /// 设置焦点
        /// </summary>
        public void SetFocus()
        {
            this.Focus();
        }

        /// <summary>
        /// Tracks whether Text holds the hint rather than user input; the key handler checks it so
        /// the hint itself is never searched.
        /// </summary>
        private bool isPrompt = false;

        private bool IsPrompt
        {
            get { return isPrompt; }
            // Both values overwrite Text: true puts in the hint, false empties the box. False is
            // only set while the hint is showing, so typed text is not lost.
            set
            {
                isPrompt = value;
                if (isPrompt)
                {
                    this.Text = "请输入查询文本";
                    this.FontStyle = FontStyles.Italic;
                    this.Foreground = Brushes.Gray;

                }
                else
                {
                    this.Text = "";
                    this.FontStyle = FontStyles.Normal;
                    this.Foreground = Brushes.Black;

                }
            }
        }

        #endregion

        #region 事件

        /// <summary>
        /// 当文本框失去焦点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ResourceTreeSearchTextBlock_LostFocus(object sender, RoutedEventArgs e)
        {

            // Only empty text brings the hint back; typed text stays when focus leaves.
            if (string.IsNullOrEmpty(this.Text))
            {
                IsPrompt = true;
            }
        }

        /// <summary>
        /// 得到焦点事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ResourceTreeSearchTextBlock_GotFocus(object sender, RoutedEventArgs e)
        {
            if (IsPrompt)
            {
                IsPrompt = false;
            }
        }

        /// <summary>
        /// 回车事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ResourceTreeSearchTextBlock_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            // Reacts on key release; Enter on the hint or on empty text does nothing.
            if (e.Key == Key.Return && !IsPrompt)
            {
                if (!string.IsNullOrEmpty(this.Text))
                {
                    Global.MainForm.MAvalonDockCtl.MDockableContentResourceTree.MUserControlResourceTree.SearchItem(Text);
                    this.Focus();
                }
            }
        }


        #endregion
        /// <summary>
        /// 构造函数
        /// </summary>
        public ResourceTreeSearchTextBlock()
            : base()
        {
            // Starts with the hint, so the box shows it until it first gets focus.
            IsPrompt = true;
            this.PreviewKeyUp += ResourceTreeSearchTextBlock_PreviewKeyUp;
            this.GotFocus += ResourceTreeSearchTextBlock_GotFocus;
            this.LostFocus += ResourceTreeSearchTextBlock_LostFocus;
        }
    }
}
