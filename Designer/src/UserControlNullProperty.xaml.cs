/*
 * Hosts an empty Windows Forms property grid in a WPF control; the grid is held only in a local
 * variable and no object is ever assigned to it, so it stays blank.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.ComponentModel;
using System.Windows.Forms.Integration;

namespace Designer
{
    public class UserControlNullProperty : UserControl
    {
        public UserControlNullProperty()
        {
            WindowsFormsHost host = new WindowsFormsHost();
            CIRPropertyForm pg = new CIRPropertyForm();
            host.Child = pg;
            this.Content = host;
        }
    }
}
