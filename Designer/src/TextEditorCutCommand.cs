/*
 * Cut command for the XML editor of the active module designer document. CanExecute is true only
 * when the active docked document is a DocumentContentModulDesigner whose ModulDesigner exists and
 * is not in view mode. Run forwards Ctrl+X to that editor's active text area.
 */
using WELVEMEX;

using ICSharpCode.TextEditor;
using System.Windows.Forms;
using ICSharpCode.TextEditor.Document;


namespace Designer
{
    public class TextEditorCutCommand : DesignerCommand
    {

        public override void Run()
        {
            if (Global.MainForm.dockManager.ActiveDocument is DocumentContentModulDesigner)
            {
                DocumentContentModulDesigner doc = Global.MainForm.dockManager.ActiveDocument as DocumentContentModulDesigner;
                ICSharpCode.TextEditor.TextArea textArea = doc.ModulDesigner.XMLEditor.MEditor.ActiveTextAreaControl.TextArea;
                
                // Sending the key combination lets the text editor's own Ctrl+X key binding carry
                // out the cut, rather than this code editing the selection and clipboard itself.
                textArea.ExecuteDialogKey(Keys.Control | Keys.X);
                doc = null;
            }
        }

        public override bool CanExecute
        {
            get
            {
                if (Global.MainForm.dockManager.ActiveDocument is DocumentContentModulDesigner)
                {
                    DocumentContentModulDesigner doc = Global.MainForm.dockManager.ActiveDocument as DocumentContentModulDesigner;
                    // IsShowView true means the designer is showing its view rather than the XML
                    // text, so cut is disabled there.
                    if (doc.ModulDesigner != null && doc.ModulDesigner.IsShowView == false)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
    }

}
