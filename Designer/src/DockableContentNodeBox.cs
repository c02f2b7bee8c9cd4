using AvalonDock;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;
using CIRData;

namespace Designer
{
    /// <summary>
    /// Toolbox pane that can swap between the node box and a blank placeholder.
    /// </summary>
    public class DockableContentNodeBox : DockableContent
    {
        UserControlNodeBox mUserControlNodeBox;
        UserControl nullUserControl = new UserControl()
        {
            Background = Brushes.White
        };

        public DockableContentNodeBox(List<CData_JobType> jobType)
        {
            mUserControlNodeBox = new UserControlNodeBox(jobType);

            RichTextBox box = new RichTextBox();
            box.IsReadOnly = true;
            box.AppendText("       此状态无内容可现。");
            nullUserControl.Content = box;

            this.Title = "工具箱";
            this.Icon = CIRResources.SImageManager.ImageManager.CommonICON(CIRResources.ECommonICON.BMNodeBox).Source;
            IsShowNull = false;
        }

        /// <summary>
        /// True shows the placeholder and false shows the node box.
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
                    this.Content = mUserControlNodeBox;
                }
            }
        }
    }
}
