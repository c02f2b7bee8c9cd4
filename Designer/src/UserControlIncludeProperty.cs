/*
 * Shows an include job's properties in a WPF control by hosting a Windows Forms property grid
 * inside a WindowsFormsHost. Each assignment to SelectedObject wraps the job in a new
 * IncludeSettings, so the editable states and the module list are worked out again for that job.
 * Refresh passes straight through to the grid.
 */
using System.Windows.Controls;
using System.Windows.Interop;

using WELVEMEX;
using CIRData;

using System.ComponentModel;


namespace Designer
{
    /// <summary>
    /// 流程图形设计器节点信息控件
    /// </summary>
    public class UserControlIncludeProperty : UserControl
    {
        /// <summary>
        /// 属性浏览器
        /// </summary>
        CIRPropertyForm pg;
        IncludeSettings mIncludeSettings;
        CData_Job mJob;

        /// <summary>
        /// 选中对象属性
        /// </summary>
        public CData_Job SelectedObject
        {
            set
            {
                mJob = value;
                mIncludeSettings = new IncludeSettings(value);
                pg.SelectedObject = mIncludeSettings;
            }
        }

        /// <summary>
        /// 刷新
        /// </summary>
        public void Refresh() { pg.Refresh(); }


        /// <summary>
        /// 构造
        /// </summary>
        public UserControlIncludeProperty()
        {
            System.Windows.Forms.Integration.WindowsFormsHost formsHost = new System.Windows.Forms.Integration.WindowsFormsHost();
            pg = new CIRPropertyForm();
            formsHost.Child = pg;
            this.Content = formsHost;
        }
    }
}
