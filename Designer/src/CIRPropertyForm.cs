namespace Designer
{
    /// <summary>
    /// The property grid of the property pane, a Windows Forms PropertyGrid hosted in a
    /// WindowsFormsHost.
    /// </summary>
    public class CIRPropertyForm : System.Windows.Forms.PropertyGrid
    {
    }
}
