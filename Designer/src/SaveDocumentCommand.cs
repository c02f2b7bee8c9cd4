/*
 * Saves the active document if it is a module designer or a variable editor, passing it to the
 * dock controller's matching save method; other document kinds are ignored.
 */
using AvalonDock;
using System.Windows.Controls;

namespace Designer
{
    public class SaveDocumentCommand : DesignerCommand
    {
        public SaveDocumentCommand()
        {
            // Set in the constructor so the wait text is in place before any run.
            WaitText = "正在保存文档...";
        }
        protected override void RunWithReport()
        {
            ManagedContent content = Global.MainForm.dockManager.ActiveDocument;
            if (content is DocumentContentModulDesigner)
            {
                DocumentContentModulDesigner documentModulDesigner = content as DocumentContentModulDesigner;
                // A module designer with no loaded MDataModul is skipped without saving.
                if (documentModulDesigner != null && documentModulDesigner.MDataModul != null)
                {
                    Global.MainForm.MAvalonDockCtl.SaveModulDesignerDocument(documentModulDesigner);
                }

                // Returning early here means a module designer is never also tested as a variable
                // editor.
                return;
            }

            if (content is DocumentContentEditVariable)
            {
                DocumentContentEditVariable documentEditVariable = content as DocumentContentEditVariable;
                Global.MainForm.MAvalonDockCtl.SaveVariableDocument(documentEditVariable);
            }
        }

        /// <summary>
        /// 是否可执行命令
        /// </summary>
        public override bool CanExecute
        {
            get
            {
                // With no open documents the command is disabled before the active document is
                // examined.
                if (Global.MainForm.DocumentHost.Items.Count == 0)
                {
                    return false;
                }
                ManagedContent content = Global.MainForm.dockManager.ActiveDocument;
                return content is DocumentContentModulDesigner || content is DocumentContentEditVariable;
            }
        }
    }
}
