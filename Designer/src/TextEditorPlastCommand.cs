/*
 * Paste command for the module designer's XML text editor. It sends Ctrl+V to the active text area
 * so that the editor's own paste handling runs.
 */
using System.Windows.Forms;
using CIRPub;

namespace Designer
{
    public class TextEditorPlastCommand : DesignerCommand
    {
        public override void Run()
        {
                // Nothing happens unless the active document is a module designer.
                if (Global.MainForm.dockManager.ActiveDocument is DocumentContentModulDesigner)
                {
                    DocumentContentModulDesigner dt = Global.MainForm.dockManager.ActiveDocument as DocumentContentModulDesigner;
                    ICSharpCode.TextEditor.TextArea textArea = dt.ModulDesigner.XMLEditor.MEditor.ActiveTextAreaControl.TextArea;
                    textArea.ExecuteDialogKey(Keys.Control | Keys.V);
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
