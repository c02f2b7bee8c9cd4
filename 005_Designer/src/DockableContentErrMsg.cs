using AvalonDock;
using System.Windows.Controls;
using System.Windows.Media;

namespace Designer
{
    /// <summary>
    /// Error-list pane that can swap between the compile error list and a blank placeholder.
    /// </summary>
    public class DockableContentErrMsg : DockableContent
    {
        UserControlErrMsg mUserControlErrMsg;
        UserControl nullUserControl = new UserControl()
        {
            Background = Brushes.White
        };

        public DockableContentErrMsg()
        {
            mUserControlErrMsg = new UserControlErrMsg();

            RichTextBox box = new RichTextBox();
            box.IsReadOnly = true;
            box.AppendText("       此状态无内容可现。");
            nullUserControl.Content = box;

            this.Title = "错误列表";
            this.Icon = CIRResources.SImageManager.ImageManager.CommonICON(CIRResources.ECommonICON.BMModulCodeErrorList).Source;
            IsShowForm = true;
            IsShowNull = false;
        }

        /// <summary>
        /// Whether a new compile error may bring the hidden pane back.
        /// </summary>
        public bool IsShowForm
        {
            get;
            set;
        }

        /// <summary>
        /// True shows the placeholder and false shows the error list.
        /// </summary>
        public bool IsShowNull
        {
            set
            {
                if (value)
                {
                    this.Content = nullUserControl;
                }
                else
                {
                    this.Content = mUserControlErrMsg;
                }
            }
        }
    }
}
