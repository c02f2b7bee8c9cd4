/*
 * Command that asks the dock control to show the error-message pane.
 */
using CIRResources;
using WELVEMEX;
using System.Windows;

namespace Designer
{
    public class ShowErrMsgFormCommand : DesignerCommand
    {
        public override void  Run()
        {
 	        Global.MainForm.MAvalonDockCtl.ShowErrMsgForm();
        }
    }
}
