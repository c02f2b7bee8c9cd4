/*
 * Opens the find-and-replace panel as a floating window in search mode. When the selected document
 * is a module designer with selected text, it fills the search box with that selection.
 */
using System;

namespace Designer
{
    /// <summary>
    /// 全局搜索与替换命令
    /// </summary>
    public class OpenFormTextEditorSearchAndReplaceCommand : DesignerCommand
    {
        public override void Run()
        {
            DockableContentFindAndReplace content = Global.MainForm.MAvalonDockCtl.DocumentContentFindAndReplace;
            content.IsSearch = true;
            content.ShowAsFloatingWindow(Global.MainForm.dockManager, true);

            DocumentContentModulDesigner doc = Global.MainForm.DocumentHost.SelectedItem as DocumentContentModulDesigner;
            if (doc != null)
            {

                string selectStr = doc.ModulDesigner.XMLEditor.MEditor.ActiveTextAreaControl.SelectionManager.SelectedText;
                // An empty selection leaves the previous search text in place.
                if (!String.IsNullOrEmpty(selectStr))
                {
                    content.FindAndReplace.txtSearchContent.Text = selectStr;
                }
            }

        }
    }
}
