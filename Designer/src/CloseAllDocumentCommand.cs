using WELVEMEX;
using static CIRResources.SImageManager;
using CIRResources;
using System.Windows.Controls;
using System.Collections.Generic;

namespace Designer
{
    /// <summary>
    /// Closes every open module designer and variable editor document; documents of any other type
    /// stay open.
    /// </summary>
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

            // Copy the items first, because closing a document can remove it from
            // DocumentHost.Items and walking the live collection by index would then skip entries.
            List<object> aa = new List<object>();

            for (int i = 0; i < item.Count; i++)
            {
                aa.Add(item[i]);
            }

            for (int i = 0; i < aa.Count; i++)
		    {
                if (aa[i] is DocumentContentModulDesigner)
                {
                    DocumentContentModulDesigner dt = aa[i] as DocumentContentModulDesigner;
                    dt.Close();
                }
                else if (aa[i] is DocumentContentEditVariable)
                {
                    DocumentContentEditVariable dt = aa[i] as DocumentContentEditVariable;
                    dt.Close();                     
                }
		    }          
        }

        public override bool CanExecute
        {
            get
            {
                // Enabled whenever any document is open, even if none of them is a type this
                // command closes.
                return Global.MainForm.DocumentHost.Items.Count > 0;
            }
        }
    }
}
