/*
 * Shows a job's settings in a Windows Forms property grid hosted inside a WPF UserControl. The
 * constructor places a CIRPropertyForm in a WindowsFormsHost, and each assignment to
 * SelectedObject wraps the job in a new JobSettings and hands that to the grid.
 */
using System.Windows.Controls;
namespace Designer
{
    public class UserControlJobProperty : UserControl
    {
        private CIRPropertyForm pg = null;
        private JobSettings mJobSettings = null;
        private CIRData.CData_Job mJob = null;
        public CIRData.CData_Job SelectedObject
        {
            set
            {
                mJob = value;
                mJobSettings = new JobSettings(value);
                pg.SelectedObject = mJobSettings;
            }
        }

        public void Refresh()
        {
            pg.Refresh();
        }

        public UserControlJobProperty()
        {
            System.Windows.Forms.Integration.WindowsFormsHost host = new System.Windows.Forms.Integration.WindowsFormsHost();
            pg = new CIRPropertyForm();
            host.Child = pg;
            Content = host;
        }
    }
}
