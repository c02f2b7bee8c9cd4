/*
 * Opens the XML view of a module. If the active document is already a module designer, it is shown
 * and switched out of view mode. Otherwise the module selected in the resource tree, if any, gets
 * an XML editor from the dock control, and nothing happens when no module is selected.
 */
using AvalonDock;
using System.Windows;

namespace Designer
{
    public class ShowModulXmlEditorCommand : DesignerCommand
    {
        #region Constructors

        /// <summary>
        /// Creates a new instance of ShowModulXmlEditorCommand.
        /// </summary>
        public ShowModulXmlEditorCommand() : base()
        {
            WaitText = "正在加载...";
        }
        #endregion

        #region Overriden Methods
        protected override void RunWithReport()
        {
            if (Global.MainForm.dockManager.ActiveDocument is DocumentContentModulDesigner)
            {
                DocumentContentModulDesigner ac = Global.MainForm.dockManager.ActiveDocument as DocumentContentModulDesigner;
                ac.Show();
                // Clearing IsShowView is what lets TextEditorRepealCommand.CanExecute report true
                // for this document.
                ac.ModulDesigner.IsShowView = false;
                
                return;
            }
            UserControlResourceTree mTree = Global.MainForm.MAvalonDockCtl.MDockableContentResourceTree.MUserControlResourceTree;
            var mTreeView = mTree.MTreeView;

            CIRData.CData_Modul node =mTree.SelectedModul;
            if (node != null)
            {
                Global.MainForm.MAvalonDockCtl.ShowModulDesignerXMLEditor(node);
            }
        }
        #endregion

    }
}
