/*
 * Provides the compile-output pane. Its content switches between the UserControlFlowCompileInfo
 * control and a read-only placeholder text box on a white background.
 */
using AvalonDock;
using System.Windows.Controls;
using System.Windows.Media;
namespace Designer
{
    public class DockableContentFlowCompileInfo : DockableContent
    {

        UserControlFlowCompileInfo mUserControlFlowCompileInfo;
        public DockableContentFlowCompileInfo()
        {
            mUserControlFlowCompileInfo = new UserControlFlowCompileInfo();

            RichTextBox box = new RichTextBox();
            box.IsReadOnly = true;
            box.AppendText("       此状态无内容可现。");
            nullUserControl.Content = box;
            
            this.Title = "编译输出";
            this.Icon = CIRResources.SImageManager.ImageManager.CommonICON(CIRResources.ECommonICON.BMModulCodeCompileOutput).Source;
            // The pane starts by showing the compile-info control, not the placeholder.
            IsShowNull = false;
        }
        /// <summary>
        /// Field initializers run before the constructor body, so this control already exists when
        /// the constructor assigns the text box to it.
        /// </summary>
        UserControl nullUserControl = new UserControl()
        {
            Background = Brushes.White

        };
        /// <summary>
        /// This is write-only: true shows the placeholder and false shows the compile info.
        /// CompileForm returns the same instance in either state.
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
                    this.Content = mUserControlFlowCompileInfo;
                }
            }
        }

    
        public UserControlFlowCompileInfo CompileForm
        {
            get
            {
                return mUserControlFlowCompileInfo;
            }
        }
    }
}
