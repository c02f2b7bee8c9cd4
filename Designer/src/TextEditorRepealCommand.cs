/*
 * Undo command for a module designer's XML editor. CanExecute is true only when the active
 * document is a module designer whose ModulDesigner exists and is not in view mode. Run then feeds
 * Ctrl+Z to the editor's text area as a dialog key, so the editor's own undo handling does the
 * work.
 */
using System.Windows.Forms;
using System.Windows;

namespace Designer
{
    public class TextEditorRepealCommand : DesignerCommand
    {
        public override void Run()
        {
            if (Global.MainForm.dockManager.ActiveDocument is DocumentContentModulDesigner)
            {
                DocumentContentModulDesigner ac = Global.MainForm.dockManager.ActiveDocument as
                    DocumentContentModulDesigner;

                ICSharpCode.TextEditor.TextArea mTextArea = ac.ModulDesigner.XMLEditor.MEditor.ActiveTextAreaControl.TextArea;
                // Keys.Z combined with Keys.Control by bitwise OR forms the single Ctrl+Z key
                // value the text area receives.
                mTextArea.ExecuteDialogKey(System.Windows.Forms.Keys.Z | Keys.Control);

                ac = null;

            }
        }

        public override bool CanExecute
        {
            get
            {
                if (Global.MainForm.dockManager.ActiveDocument is DocumentContentModulDesigner)
                {
                    DocumentContentModulDesigner ac = Global.MainForm.dockManager.ActiveDocument as
                        DocumentContentModulDesigner;

                    if (ac.ModulDesigner != null)
                    {
                        if (!ac.ModulDesigner.IsShowView)
                            return true;
                    }
                }
                return false;
            }
        }
    }
}
