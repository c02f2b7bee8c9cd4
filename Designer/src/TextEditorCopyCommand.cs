/*
 * Copies the selection in the active module designer's text editor by sending Ctrl+C to its text
 * area, as if the user pressed the keys. CanExecute allows this only when the active document is a
 * module designer whose designer exists and whose IsShowView is false; Run does nothing for any
 * other active document.
 */
using System.Windows.Forms;

namespace Designer
{
    public class TextEditorCopyCommand : DesignerCommand
    {
        public override void Run()
        {
            if (Global.MainForm.dockManager.ActiveDocument is DocumentContentModulDesigner)
            {
                DocumentContentModulDesigner content = Global.MainForm.dockManager.ActiveDocument as DocumentContentModulDesigner;
                ICSharpCode.TextEditor.TextArea area = content.ModulDesigner.XMLEditor.MEditor.ActiveTextAreaControl.TextArea;
                area.ExecuteDialogKey(Keys.Control | Keys.C);
                content = null;
            }
        }
        public override bool CanExecute
        {
            get
            {
                if (Global.MainForm.dockManager.ActiveDocument is DocumentContentModulDesigner)
                {
                    DocumentContentModulDesigner content = Global.MainForm.dockManager.ActiveDocument as DocumentContentModulDesigner;
                    // A null designer or one in view mode disables copying.
                    if (content.ModulDesigner != null && content.ModulDesigner.IsShowView==false)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
    }
}
