/*
 * Command that asks the dock control to show the search-result pane.
 */
using CIRResources;
using WELVEMEX;
using System.Windows;

namespace Designer
{
    public class ShowSearchResultFormCommand : DesignerCommand
    {
        public override void  Run()
        {
 	        Global.MainForm.MAvalonDockCtl.ShowSearchResultForm();
        }
    }
}
