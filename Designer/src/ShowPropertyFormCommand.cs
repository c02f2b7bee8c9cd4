/*
 * A designer command whose Run asks the main dock control to show the property form.
 */
using CIRData;

namespace Designer
{
    public class ShowPropertyFormCommand : DesignerCommand
    {
        CData_Job FindSelectedJob()
        {
            return null;
        }
        public override void Run()
        {
            FindSelectedJob();

            Global.MainForm.MAvalonDockCtl.ShowPropertyForm();

         }

        
    }
}
