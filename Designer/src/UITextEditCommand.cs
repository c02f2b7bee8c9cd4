/*
 * Provides two commands for the XML text view of the active module designer. The new-module
 * command checks that the flow is checked out, asks for a name and registers the module with the
 * server through the shared 2720 request and response in CommInfo. It then replaces the selection
 * with an include element, creates the module locally and fills its editor with serial XML wrapped
 * around the selected text. The delete command sends a Delete key to the editor. Both commands are
 * enabled only in text view.
 */
using ICSharpCode.TextEditor.Document;

using CIRPub;
using CIRComm;
using CIRData;
using System.Windows.Controls;

namespace Designer
{
    /// <summary>
    /// 从选定的文字新建模块
    /// </summary>
    public class TextEditorNewModulFromSelectedTextCommand : DesignerCommand
    {
        public TextEditorNewModulFromSelectedTextCommand()
            :base()
        {
            WaitText = "正在创建模块...";
        }
        /// <summary>
        /// Server registration comes before any local change, so a server error leaves the text
        /// untouched. The selection is replaced before the local Create, so if Create fails, the
        /// include element is already in the text.
        /// </summary>
        protected override void RunWithReport()
        {
            if (Global.MainForm.dockManager.ActiveDocument is DocumentContentModulDesigner)
            {
                DocumentContentModulDesigner doc = (Global.MainForm.dockManager.ActiveDocument as
                     DocumentContentModulDesigner);

                // IsShowView false means the text editor, not the graphical view, is shown.
                if (!doc.ModulDesigner.IsShowView)
                {
                    CData_Modul modul = doc.MDataModul;
                    CData_Flow flow = doc.MDataModul.Parent.Parent;
                    if (!flow.IsCheckOut)
                    {
                        CIRMessageBox.ShowAlert("该流程未签出，不能修改");
                        return;
                    }
                    SelectionManager selectionManager = doc.ModulDesigner.XMLEditor.MEditor.ActiveTextAreaControl.SelectionManager;
                    // The selection is read before the dialog opens and before it is replaced
                    // below, because it becomes the body of the new module.
                    string selectedText = selectionManager.SelectedText;

                    NewModulFromSelectedTextDialog dialog = new NewModulFromSelectedTextDialog();
                    dialog.ShowDialog();
                    // Cancelling or leaving the name empty stops with an alert.
                    if (string.IsNullOrEmpty(dialog.ModulName))
                    {
                        CIRMessageBox.ShowAlert("请输入模块名称");
                        return;
                    }
                    string newModulName = dialog.ModulName;

                    // The request object is shared, so it is cleared first to drop values left
                    // from an earlier request.
                    CommInfo.mSendInfo2720.clear();
                    CommInfo.mSendInfo2720.svrname = flow.Parent.Parent.CtlNode.Name;
                    CommInfo.mSendInfo2720.appname = flow.Parent.Parent.AppName;
                    CommInfo.mSendInfo2720.flowname = flow.FlowName;
                    CommInfo.mSendInfo2720.svrid = flow.Parent.Parent.CtlNode.CtlID;
                    CommInfo.mSendInfo2720.appid = flow.Parent.Parent.AppID;
                    CommInfo.mSendInfo2720.flowid = flow.FlowID;
                    CommInfo.mSendInfo2720.modulname = newModulName;
                    CommInfo.mSendInfo2720.uniqueid = Global.UniqueID;
                    CIRAdapters.MAdapter2720.Run();
                    // Any return code other than success shows the server's message and stops
                    // before the text is edited.
                    if (CommInfo.mRecvInfo2720.XYM != ERetCode.success)
                    {
                        CIRMessageBox.ShowError(CommInfo.mRecvInfo2720.retmsg);
                        return;
                    }
                    // For the name "M1" this produces an include element whose name is M1; the job
                    // tree's child-module item opens the module of that name.
                    string xmlStr = "<include> \r\n<name>" + newModulName + "</name> \r\n</include> \r\n";

                    selectionManager.ReplaceSelectedText(xmlStr);
                     
                    // The module is created in the flow's own module container.
                    CData_Modul newmodul = flow.DataContainer_Modul.Create(newModulName, null);
                    if (newmodul == null)
                    {
                        CIRMessageBox.ShowError("新增模块失败");
                        return;
                    }
                  
                    
                    // The header comment holds the app, flow and module names. The body is a
                    // serial root node with begin and end jobs named from the module: for "M1"
                    // these are M1_rootnode, M1_beginjob and M1_endjob, with the selected text
                    // between begin and end.
                    string xml = "<!--************************************************************* \r\n  TASKCTL-CIR调度平台流程模块文件 \r\n     工程名称：" + newmodul.AppName + "\r\n     流程名称: " + newmodul.FlowName + "\r\n     模块名称: " + newmodul.ModulName + "\r\n                                                             \r\n*****************************************************************-->\r\n<serial>\r\n  <name>" + newModulName + "_rootnode</name>\r\n  <begin>\r\n     <name>" + newModulName + "_beginjob</name>\r\n  </begin>\r\n" + selectedText + "\r\n  <end>\r\n     <name>" + newModulName + "_endjob</name>\r\n  </end>\r\n</serial>\r\n";

                    // The new module's designer document receives the formatted XML, and that
                    // editor text is then copied into the module's XMLString.
                    DocumentContentModulDesigner docToModul = Global.MainForm.MAvalonDockCtl.FindDocumentContentModulDesignerByModulObject(newmodul);
                    docToModul.ModulDesigner.XMLEditor.MEditor.Text = Global.CIRData.CIRCompile.FormatXML(xml);
                    newmodul.XMLString = "dddd";
                    newmodul.XMLString = docToModul.ModulDesigner.XMLEditor.MEditor.Text;
                }
            }
        }
        /// <summary>
        /// This is true only when a module designer shows its text view and PubBase.base_IsXML
        /// accepts the current selection.
        /// </summary>
        public override bool CanExecute
        {
            get
            {
                if (Global.MainForm.dockManager.ActiveDocument is DocumentContentModulDesigner)
                {
                    DocumentContentModulDesigner doc = (Global.MainForm.dockManager.ActiveDocument as
                        DocumentContentModulDesigner);

                    if (doc.ModulDesigner != null && !doc.ModulDesigner.IsShowView)
                    {
                        SelectionManager selectionManager = doc.ModulDesigner.XMLEditor.MEditor.ActiveTextAreaControl.SelectionManager;
                        string selectedText = selectionManager.SelectedText;

                        return PubBase.base_IsXML(selectedText);
                    }
                }
                return false;
            }
        }
    }
    /// <summary>
    /// 编辑菜单删除
    /// </summary>
    public class TextEditorDeleteCommand : DesignerCommand
    {
        public override void Run()
        {
            if (Global.MainForm.dockManager.ActiveDocument is DocumentContentModulDesigner)
            {
                DocumentContentModulDesigner doc = (Global.MainForm.dockManager.ActiveDocument as
                    DocumentContentModulDesigner);

                ICSharpCode.TextEditor.TextArea area = doc.ModulDesigner.XMLEditor.MEditor.ActiveTextAreaControl.TextArea;
                // This behaves as if Delete were pressed in the active text area.
                area.ExecuteDialogKey(System.Windows.Forms.Keys.Delete);

            }
        }
        /// <summary>
        /// This is enabled whenever a module designer shows its text view, whether or not anything
        /// is selected.
        /// </summary>
        public override bool CanExecute
        {
            get
            {
                if (Global.MainForm.dockManager.ActiveDocument is DocumentContentModulDesigner)
                {
                    DocumentContentModulDesigner doc = (Global.MainForm.dockManager.ActiveDocument as
                        DocumentContentModulDesigner);

                    if (doc.ModulDesigner != null && !doc.ModulDesigner.IsShowView)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
    }
}
