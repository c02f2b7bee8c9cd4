/*
 * Selects all text in the XML editor of the active module designer by sending Ctrl+A to the
 * editor's text area. CanExecute enables the command only when a module designer is active, its
 * ModulDesigner exists and IsShowView is false.
 */
using ICSharpCode.TextEditor;
using System.Windows.Forms;

namespace Designer
{
    public class TextEditorAllSelectCommand : DesignerCommand
    {
        public override void Run()
        {
            if (Global.MainForm.dockManager.ActiveDocument is DocumentContentModulDesigner)
            {
                DocumentContentModulDesigner documentModulDesigner = Global.MainForm.dockManager.ActiveDocument as DocumentContentModulDesigner;
                TextArea ta = documentModulDesigner.ModulDesigner.XMLEditor.MEditor.ActiveTextAreaControl.TextArea;
                // ExecuteDialogKey processes this key combination the same way the editor would
                // handle a real Ctrl+A keystroke.
                ta.ExecuteDialogKey(Keys.A | Keys.Control);

                documentModulDesigner = null;
                ta = null;
            }
        }

        /// <summary>
        /// 获取是否可以执行全选命令
        /// </summary>
        public override bool CanExecute
        {
            get
            {
                if (Global.MainForm.dockManager.ActiveDocument is DocumentContentModulDesigner)
                {
                    DocumentContentModulDesigner documentModulDesigner = Global.MainForm.dockManager.ActiveDocument as DocumentContentModulDesigner;
                    // If any other document is active, or IsShowView is true, the command stays
                    // disabled.
                    if (documentModulDesigner.ModulDesigner != null
                        && documentModulDesigner.ModulDesigner.IsShowView == false)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

    }
}
