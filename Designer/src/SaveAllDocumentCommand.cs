/*
 * Command that saves every open designer and variable document in the main document host, each
 * through the dock control's save method for its kind.
 */
using System.Windows.Controls;
using WELVEMEX;

namespace Designer
{
    public class SaveAllDocumentCommand : DesignerCommand
    {
        public SaveAllDocumentCommand()
        {
            // Set in the constructor so the text is in place before any run.
            WaitText = "正在保存全部...";
        }

        protected override void RunWithReport()
        {
            ItemCollection itemCollection = Global.MainForm.DocumentHost.Items;
            DocumentContentModulDesigner modulDesigner = null;
            DocumentContentEditVariable editVariable = null;
            // Items of any other type are passed over without saving.
            foreach (var item in itemCollection)
            {
                if (item is DocumentContentModulDesigner)
                {
                    modulDesigner = item as DocumentContentModulDesigner;
                    Global.MainForm.MAvalonDockCtl.SaveModulDesignerDocument(modulDesigner);
                }
                else if (item is DocumentContentEditVariable)
                {
                    editVariable = item as DocumentContentEditVariable;
                    Global.MainForm.MAvalonDockCtl.SaveVariableDocument(editVariable);
                }
            }
        }
    }
}
