/*
 * Opens a module's code editor and selects a given line. The work is done by GoToModulLine, which
 * is called directly; RunWithReport is empty. If the module is not found or no editor document
 * comes back, nothing is opened or selected.
 */
using System.Windows;
using CIRPub;
using WELVEMEX;
using CIRData;
using ICSharpCode.TextEditor;
using ICSharpCode.TextEditor.Document;

namespace Designer
{
    /// <summary>
    /// 定位到模块行
    /// </summary>
    public class GoToModulLineCommand : DesignerCommand
    {
        protected override void RunWithReport()
        {

        }

        public void GoToModulLine(string appname, string flowname, string modulname, int lineno)
        {
            // The module is looked up by app, flow and module name, and lineno is passed unchanged
            // to SelectPointLine.
            CData_Modul mod = Global.CIRData.GetDataObject_Modul(appname, flowname, modulname);
            if (mod != null)
            {
                DocumentContentModulDesigner doc = Global.MainForm.MAvalonDockCtl.ShowModulDesignerXMLEditor(mod);
                if (doc != null)
                {
                    doc.ModulDesigner.IsShowView = false;
                    doc.ModulDesigner.XMLEditor.SelectPointLine(lineno);
                }
            }
        }
    }
}
