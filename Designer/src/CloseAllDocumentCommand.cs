/*
 * Command that closes every open module-designer or variable-editor document in the main window's
 * document host, showing a wait text while it runs.
 */
using WELVEMEX;
using static CIRResources.SImageManager;
using CIRResources;
using System.Windows.Controls;
using System.Collections.Generic;

namespace Designer
{
    public class CloseAllDocumentCommand : DesignerCommand
    {
        public CloseAllDocumentCommand()
            : base()
        {
            WaitText = "正在关闭所有文档...";             
        }
        
        protected override void RunWithReport()
        {
            ItemCollection item = Global.MainForm.DocumentHost.Items;

            // Items are first copied into a separate list, so closing a document, which can change
            // the host's Items, does not shift the indexes being walked.
            List<object> openDocuments = new List<object>();

            for (int i = 0; i < item.Count; i++)
            {
                openDocuments.Add(item[i]);
            }

            for (int i = 0; i < openDocuments.Count; i++)
		    {
                // Only these two document types are closed; any other item in the host stays open.
                if (openDocuments[i] is DocumentContentModulDesigner)
                {
                    DocumentContentModulDesigner dt = openDocuments[i] as DocumentContentModulDesigner;
                    dt.Close();
                }
                else if (openDocuments[i] is DocumentContentEditVariable)
                {
                    DocumentContentEditVariable dt = openDocuments[i] as DocumentContentEditVariable;
                    dt.Close();                     
                }
		    }          
        }

        public override bool CanExecute
        {
            get
            {
                // Enabled whenever the host holds at least one item, even if none of the items is
                // a type this command closes.
                return Global.MainForm.DocumentHost.Items.Count > 0;
            }
        }
    }
}
