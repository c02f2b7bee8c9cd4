/*
 * Opens the new-flow dialog, preselecting the app reached from whatever is selected in the
 * resource tree.
 */
using System.Windows;

using CIRData;
using CIRPub;

namespace Designer
{
    public class NewItemFlowCommand : DesignerCommand
    {
        public NewItemFlowCommand():base()
        {
            this.WaitText = "正在创建新项...";
        }
        protected override void RunWithReport()
        {
            NewItemForm form = new NewItemForm(NewItemForm.ItemType.NewFlow);
            form.Owner = Global.MainForm;

            // Each selection type reaches its app by its own route: a flow goes two parents up, a
            // module four, a module container three, and a parameter container looks up its
            // AppName. Any other selection leaves MApp unset.
            object o = Global.MainForm.MAvalonDockCtl.MDockableContentResourceTree.SelectData;
            if (o is CData_App)
            {
                form.MApp = o as CData_App;
            }
            else if (o is CData_Flow)
            {
                CData_Flow flow = o as CData_Flow;
                form.MApp = flow.Parent.Parent;
            }
            else if (o is CData_Modul)
            {
                CData_Modul modul = o as CData_Modul;
                form.MApp = modul.Parent.Parent.Parent.Parent;
            }
            else if (o is CDataContainer_Modul)
            {
                CDataContainer_Modul cDataContainer_Modul = o as CDataContainer_Modul;
                form.MApp = cDataContainer_Modul.Parent.Parent.Parent;
            }
            else if (o is CDataContainer_Para)
            {
                CDataContainer_Para p = o as CDataContainer_Para;
                form.MApp = Global.CIRData.GetDataObject_App(p.AppName);
            }
            // The dialog is modal and owned by the main window.
            form.ShowDialog();
        }
    }
}
