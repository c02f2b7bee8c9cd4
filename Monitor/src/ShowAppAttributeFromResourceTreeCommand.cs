/*
 * Opens the project attribute dialog modally for a resource tree selection.
 */
using CIRData;
using Monitor.UI;

namespace Monitor
{
    /// <summary>
    /// 资源树: shows the attributes of the selected project.
    /// </summary>
    public class ShowAppAttributeFromResourceTreeCommand : MonitorCommand
    {
        public override bool CanExecute
        {
            get { return Global.MainForm.MResourceTree.SelectedItem is CData_App; }
        }

        public override void Run()
        {
            // Repeats CanExecute's type test, so a selection that is not a project opens nothing.
            CData_App app = Global.MainForm.MResourceTree.SelectedItem as CData_App;
            if (app != null)
            {
                new AppAttributeDialogWindow() { MApp = app }.ShowDialog();
            }
        }
    }
}
