using AvalonDock;

namespace Designer
{
    /// <summary>
    /// Error-list pane showing the compile error list.
    /// </summary>
    public class DockableContentErrMsg : DockableContent
    {
        UserControlErrMsg mUserControlErrMsg;

        public DockableContentErrMsg()
        {
            mUserControlErrMsg = new UserControlErrMsg();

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
        /// Shows the error list; callers only ever pass false.
        /// </summary>
        public bool IsShowNull
        {
            set
            {
                this.Content = mUserControlErrMsg;
            }
        }
    }
}
