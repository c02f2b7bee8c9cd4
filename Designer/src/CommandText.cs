/*
 * Two designer commands that are enabled only when the active dock document is a module designer
 * showing its code tab. Formatting runs the editor text through the compiler's FormatXML, replaces
 * the text and moves the caret back to the job it was on. Auto-wrap only shows a not-implemented
 * notice.
 */
using CIRData;
using WELVEMEX;
using CIRResources;
using CIRPub;
using static CIRResources.SImageManager;
using System.Windows.Controls;
using System.Windows;

namespace Designer
{
    public class TextEditorFormatXMLCommand : DesignerCommand
    {
        public TextEditorFormatXMLCommand()
        {
            WaitText = "正在格式化文档...";
        }

        protected override void RunWithReport()
        {
            if (Global.MainForm.dockManager.ActiveDocument is DocumentContentModulDesigner)
            {
                DocumentContentModulDesigner Doc = Global.MainForm.dockManager.ActiveDocument as DocumentContentModulDesigner;
                if (!Doc.ModulDesigner.IsShowView)
                {
                    string temp = Global.CIRData.CIRCompile.FormatXML(Doc.ModulDesigner.XMLEditor.MEditor.Text);
                    // The job name is read before the text is replaced, so GotoForJobName can find
                    // the same job in the reformatted text, where its line may have moved.
                    string jobname = Doc.ModulDesigner.XMLEditor.GetCurrJobName();
                    Doc.ModulDesigner.XMLEditor.MEditor.Text = temp;
                    Doc.ModulDesigner.XMLEditor.GotoForJobName(jobname);
                }
            }
        }
        /// <summary>
        /// True only for a module designer document whose ModulDesigner exists and has its code tab
        /// selected (IsShowView false); any other active document disables the command.
        /// </summary>
        public override bool CanExecute
        {
            get
            {
                if (Global.MainForm.dockManager.ActiveDocument is DocumentContentModulDesigner)
                {
                    DocumentContentModulDesigner Doc = Global.MainForm.dockManager.ActiveDocument as DocumentContentModulDesigner;
                    if (Doc.ModulDesigner != null)
                    {
                        if (!Doc.ModulDesigner.IsShowView)
                            return true;
                    }
                }
                return false;
            }
        }
    }
    
    public class TextEditorAutoWrapCommand : DesignerCommand
    {
        public override void Run()
        {
            CIRMessageBox.ShowInfo("此功能暂未实现");
        }

        /// <summary>
        /// Same enabling rule as the format command, even though Run only shows a message.
        /// </summary>
        public override bool CanExecute
        {
            get
            {
                if (Global.MainForm.dockManager.ActiveDocument is DocumentContentModulDesigner)
                {
                    DocumentContentModulDesigner Doc = Global.MainForm.dockManager.ActiveDocument as DocumentContentModulDesigner;
                    if (Doc.ModulDesigner != null)
                    {
                        if (!Doc.ModulDesigner.IsShowView)
                            return true;
                    }
                }
                return false;
            }
        }
    }


}
