/*
 * Redo command for the module designer's XML text editor. It sends Ctrl+Y to the active text area
 * so that the editor's own redo handling runs.
 */
using System.Windows.Forms;
using CIRPub;

namespace Designer
{
    public class TextEditorRedoCommand : DesignerCommand
    {
        public override void Run()
        {
                // Nothing happens unless the active document is a module designer.
                if (Global.MainForm.dockManager.ActiveDocument is DocumentContentModulDesigner)
                {
                    DocumentContentModulDesigner dt = Global.MainForm.dockManager.ActiveDocument as DocumentContentModulDesigner;
                    ICSharpCode.TextEditor.TextArea textArea = dt.ModulDesigner.XMLEditor.MEditor.ActiveTextAreaControl.TextArea;
                    textArea.ExecuteDialogKey(Keys.Control | Keys.Y);
                    dt = null;
                }
        }

        public override bool CanExecute
        {
            get
            {
                if (Global.MainForm.dockManager.ActiveDocument is DocumentContentModulDesigner)
                {
                    DocumentContentModulDesigner dt = Global.MainForm.dockManager.ActiveDocument as DocumentContentModulDesigner;

                    // Enabled only when a module designer is active, its ModulDesigner exists, and
                    // IsShowView is false; every other case falls through to false.
                    if (dt.ModulDesigner != null&&dt.ModulDesigner.IsShowView==false)
                    {
                        return true;
                    }
                }

                return false;
            }
        }
    }
}
