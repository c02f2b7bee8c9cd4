/*
 * Command that closes the dock manager's active document when it is a module designer or a
 * variable editor. Any other active content, or none, is left as it is.
 */
using WELVEMEX;

namespace Designer
{
    public class CloseOneDocumentCommand : DesignerCommand
    {
        public CloseOneDocumentCommand()
            : base()
        {
            WaitText = "正在关闭文档...";             
        }

        protected override void RunWithReport()
        {
            AvalonDock.ManagedContent dt = Global.MainForm.dockManager.ActiveDocument;

            if (dt is DocumentContentModulDesigner)
            {
                DocumentContentModulDesigner dt1 = dt as DocumentContentModulDesigner;
                dt1.Close();
            }
            else if (dt is DocumentContentEditVariable)
            {
                DocumentContentEditVariable dt1 = dt as DocumentContentEditVariable;
                dt1.Close();                
            }
        }

        public override bool CanExecute
        {
            get
            {
                // Enablement depends on how many items the host has, not on whether an active
                // document exists, so the command can run with no active document and then do
                // nothing.
                return Global.MainForm.DocumentHost.Items.Count > 0;
            }
        }
    }
}
