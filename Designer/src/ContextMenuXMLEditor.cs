/*
 * Builds the right-click menu of a module's XML text editor and attaches it to that editor. Each
 * menu item adds itself to the menu in its own constructor, so the order of the constructor calls
 * is the order of the menu. Most editing items replay their key through the text area's
 * ExecuteDialogKey. The find and replace items open the floating find dialog, and two items call
 * handlers on the menu itself: one reformats the active module's XML, and one turns the selected
 * XML into a new module. Turning a selection into a module checks the flow is checked out and
 * validates the fragment. It then asks for a name, gets the backend to create the module with
 * request 2720, swaps the selection for an include element, creates the module locally and fills
 * its editor with a generated template.
 */
using System;

using System.Windows.Forms;
using ICSharpCode.TextEditor;
using ICSharpCode.TextEditor.Document;

using CIRComm;
using CIRData;
using CIRPub;


using WELVEMEX;
using AvalonDock;
using CIRResources;



namespace Designer
{
    public class ContextMenuXMLEditor : ContextMenu
    {
        private TextEditorControl mEditor;
        public ContextMenuXMLEditor(TextEditorControl editor)
        {
            // Every key-replaying item gets this text area, so the menu performs the same actions
            // as the keyboard in this editor.
            ICSharpCode.TextEditor.TextArea textArea = editor.ActiveTextAreaControl.TextArea;

            // The created items are not kept in variables, because the MenuItemXMLEditor
            // constructors add each one to this menu.
            new ContextMenuItemXMLEditor(textArea, "撤销", Keys.Z | Keys.Control, Shortcut.CtrlZ, this);
            new ContextMenuItemXMLEditor(textArea, "重做", Keys.Y | Keys.Control, Shortcut.CtrlY, this);
            // A title of "-" gives a WinForms separator line.
            new ContextMenuItemXMLEditor("-", this);

            new ContextMenuItemXMLEditor(textArea, "剪切", Keys.X | Keys.Control, Shortcut.CtrlX, this);
            new ContextMenuItemXMLEditor(textArea, "复制", Keys.C | Keys.Control, Shortcut.CtrlC, this);
            new ContextMenuItemXMLEditor(textArea, "粘贴", Keys.V | Keys.Control, Shortcut.CtrlV, this);
            new ContextMenuItemXMLEditor(textArea, "删除", Keys.Delete, Shortcut.Del, this);
            new ContextMenuItemXMLEditor("-", this);
            new ContextMenuItemXMLEditor(textArea, "全选", Keys.A | Keys.Control, Shortcut.CtrlA, this);
            new ContextMenuItemXMLEditor(textArea, "查找和替换", Keys.F | Keys.Control, Shortcut.CtrlF, this);
            // This item is hidden, so only one find-and-replace entry is shown. It is the item
            // wired to open the dialog in replace mode.
            new ContextMenuItemXMLEditor(textArea, "查找和替换", Keys.H | Keys.Control, Shortcut.CtrlH, this).Visible = false;
            new ContextMenuItemXMLEditor("-", this);
            // These two items call methods on this class instead of replaying an editor key.
            new ContextMenuItemXMLEditor("XML格式化", this.item_XMLFormart, Shortcut.CtrlK, this);
            new ContextMenuItemXMLEditor("从选定文本建新模块", this.NewModulFromSelectedText, Shortcut.CtrlP, this);

            mEditor = editor;
            editor.ContextMenu = this;
        }

        private void NewModulFromSelectedText(object sender,EventArgs e)
        {
            // Only the text view of the active module designer is handled. When the designer is
            // showing its graphical view, or another document is active, the click does nothing.
            if (Global.MainForm.dockManager.ActiveDocument is DocumentContentModulDesigner)
            {
                DocumentContentModulDesigner activeModul_DocumentContent = Global.MainForm.dockManager.ActiveDocument as DocumentContentModulDesigner;

                if (activeModul_DocumentContent.ModulDesigner.IsShowView == false)
                {
                    CData_Modul activeModul = activeModul_DocumentContent.MDataModul;
                    CData_Flow activeFlow = activeModul.Parent.Parent;

                    // The flow must be checked out before anything is sent or changed.
                    if (activeFlow.IsCheckOut == false)
                    {
                        CIRMessageBox.ShowAlert("该流程未签出，不能修改");
                        return;
                    }

                    // The selection is read from the active document's editor, not from the text
                    // area given to the constructor.
                    SelectionManager manager = activeModul_DocumentContent.ModulDesigner.XMLEditor.MEditor.ActiveTextAreaControl.SelectionManager;


                    string strSelected = manager.SelectedText;
                    // A fragment that base_IsXML rejects stops the command before the dialog opens
                    // or any request is sent.
                    if (PubBase.base_IsXML(strSelected) == false)
                    {
                        CIRMessageBox.ShowAlert("请选择合法xml片段");
                        return;
                    }

                    NewModulFromSelectedTextDialog dlg = new NewModulFromSelectedTextDialog();
                    dlg.ShowDialog();

                    // An empty name, including a cancelled dialog, stops here while nothing has
                    // been changed yet.
                    if (string.IsNullOrEmpty(dlg.ModulName))
                    {
                        CIRMessageBox.ShowAlert("请输入模块名称");
                        return;
                    }

                    string modulName = dlg.ModulName;

                    // Request 2720 carries both the names and the ids of the server, application
                    // and flow, plus the chosen module name. No local change is made unless the
                    // reply is success.
                    CIRComm.CommInfo.mSendInfo2720.clear();
                    CIRComm.CommInfo.mSendInfo2720.svrname = activeFlow.Parent.Parent.CtlNode.Name;
                    CIRComm.CommInfo.mSendInfo2720.appname = activeFlow.Parent.Parent.AppName;
                    CIRComm.CommInfo.mSendInfo2720.flowname = activeFlow.FlowName;
                    CIRComm.CommInfo.mSendInfo2720.svrid = activeFlow.Parent.Parent.CtlNode.CtlID;
                    CIRComm.CommInfo.mSendInfo2720.appid = activeFlow.Parent.Parent.AppID;
                    CIRComm.CommInfo.mSendInfo2720.flowid = activeFlow.FlowID;
                    CIRComm.CommInfo.mSendInfo2720.modulname = modulName;
                    CIRComm.CommInfo.mSendInfo2720.uniqueid =Global.UniqueID;
                    CIRComm.CIRAdapters.MAdapter2720.Run();
                    if (CIRComm.CommInfo.mRecvInfo2720.XYM != ERetCode.success)
                    {
                        CIRMessageBox.ShowError(CIRComm.CommInfo.mRecvInfo2720.retmsg);
                        return;
                    }


                    // Example: for module name Sub, the selection becomes an include element whose
                    // name child is Sub, pointing at the new module.
                    string str2 = "<include> \r\n" +
                                           "<name>" + modulName + "</name> \r\n</include> \r\n";
                    manager.ReplaceSelectedText(str2);

                    CData_Modul newModul = activeFlow.DataContainer_Modul.Create(modulName, null);

                   
                    if (newModul == null)
                    {
                        CIRMessageBox.ShowError("新增模块失败");
                        return;
                    }



                    // The template wraps the selected fragment in a serial node named
                    // Sub_rootnode, between a begin job Sub_beginjob and an end job Sub_endjob,
                    // for module name Sub. The header comment carries the application, flow and
                    // module names.
                    string newXMLStr = "<!--************************************************************* \r\n" +
                         "  TASKCTL-CIR调度平台流程模块文件 \r\n" +
                        "     工程名称："+newModul.AppName + "\r\n" +
                        "     流程名称: "+newModul.FlowName + "\r\n" +
                        "     模块名称: " + newModul.ModulName + "\r\n" +
                         "                                                             \r\n" +
                          "*****************************************************************-->\r\n" +
                       "<serial>\r\n" +
                       "  <name>" + modulName + "_rootnode</name>\r\n" +
                       "  <begin>\r\n" +
                       "     <name>" + modulName + "_beginjob</name>\r\n" +
                       "  </begin>\r\n" +
                       strSelected + "\r\n" +
                       "  <end>\r\n" +
                       "     <name>" + modulName + "_endjob</name>\r\n" +
                       "  </end>\r\n" +
                       "</serial>\r\n";
                    // The new module's designer document is looked up, and its editor gets the
                    // template after FormatXML.
                    DocumentContentModulDesigner newModul_DocumentContent = Global.MainForm.MAvalonDockCtl.FindDocumentContentModulDesignerByModulObject(newModul);
                    newModul_DocumentContent.ModulDesigner.XMLEditor.MEditor.Text = Global.CIRData.CIRCompile.FormatXML(newXMLStr);
                    newModul.XMLString = "dddd";
                    newModul.XMLString = newModul_DocumentContent.ModulDesigner.XMLEditor.MEditor.Text; //重写保存到数据对象中


                }
            }
        }

        /// <summary>
        /// The whole editor text is reformatted. The job name at the caret is read before the text
        /// is replaced, and is then used to move back to that job.
        /// </summary>
        private void item_XMLFormart(object sender, EventArgs e)
        {
            if (Global.MainForm.dockManager.ActiveDocument is DocumentContentModulDesigner)
            {
                DocumentContentModulDesigner activeModul_DocumentContent = Global.MainForm.dockManager.ActiveDocument as DocumentContentModulDesigner;
                if (activeModul_DocumentContent.ModulDesigner.IsShowView == false)
                {
                    string str = Global.CIRData.CIRCompile.FormatXML(activeModul_DocumentContent.ModulDesigner.XMLEditor.MEditor.Text);
                    string str1 = activeModul_DocumentContent.ModulDesigner.XMLEditor.GetCurrJobName();
                    activeModul_DocumentContent.ModulDesigner.XMLEditor.MEditor.Text = str;
                    activeModul_DocumentContent.ModulDesigner.XMLEditor.GotoForJobName(str1);
                    
                }
            }
        }
    }

    /// <summary>
    /// A menu item that always adds itself to the given menu. mArea and mKeys are set only by the
    /// first constructor and are used only by its default click handler.
    /// </summary>
    internal class ContextMenuItemXMLEditor : MenuItem
    {
        private TextArea mArea;
        private Keys mKeys;

        /// <summary>
        /// The item's behaviour is chosen by its shortcut. Ctrl+F opens find, Ctrl+H opens replace,
        /// and any other shortcut replays keys on the text area.
        /// </summary>
        public ContextMenuItemXMLEditor(TextArea textArea, string title, Keys keys, Shortcut shortcut, ContextMenu parent)
            : base(title, null, shortcut)
        {
            if (shortcut == Shortcut.CtrlF)
            {
                // The dialog opens as a floating window in search mode. If the selected document
                // is a module designer with a non-empty selection, that text fills the search box.
                this.Click += (sender, e) =>
                {

                    DockableContentFindAndReplace dialog = Global.MainForm.MAvalonDockCtl.DocumentContentFindAndReplace;
                    dialog.IsSearch = true;
                    dialog.ShowAsFloatingWindow(Global.MainForm.dockManager, true);

                    DocumentContentModulDesigner document = Global.MainForm.DocumentHost.SelectedItem as DocumentContentModulDesigner;
                    if (document != null)
                    {
                        string selectedText = document.ModulDesigner.XMLEditor.MEditor.ActiveTextAreaControl.SelectionManager.SelectedText;
                        if (!string.IsNullOrEmpty(selectedText))
                        {
                            dialog.FindAndReplace.txtSearchContent.Text = selectedText;
                        }
                    }

                };
            }
            else if (shortcut == Shortcut.CtrlH)
            {
                this.Click += (sender, e) =>
                {

                    DockableContentFindAndReplace dialog = Global.MainForm.MAvalonDockCtl.DocumentContentFindAndReplace;
                    // This is the same as the Ctrl+F handler, except that IsSearch is false, so
                    // the dialog opens in replace mode.
                    dialog.IsSearch = false;
                    dialog.ShowAsFloatingWindow(Global.MainForm.dockManager, true);

                    DocumentContentModulDesigner document = Global.MainForm.DocumentHost.SelectedItem as DocumentContentModulDesigner;
                    if (document != null)
                    {
                        string selectedText = document.ModulDesigner.XMLEditor.MEditor.ActiveTextAreaControl.SelectionManager.SelectedText;
                        if (!string.IsNullOrEmpty(selectedText))
                        {
                            dialog.FindAndReplace.txtSearchContent.Text = selectedText;
                        }
                    }

                };
            }
            else
            {
                // Every other shortcut uses the key-replay handler below.
                this.Click += new EventHandler(ContextMenuItemXMLEditor_Click);
            }
            this.mArea = textArea;
            this.mKeys = keys;

            parent.MenuItems.Add(this);
        }

        /// <summary>
        /// These constructors take a handler or no handler at all and never set mArea. The
        /// key-replay click is not attached to them.
        /// </summary>
        public ContextMenuItemXMLEditor(string title, EventHandler onClick, Shortcut shortcu, ContextMenu parent)
            : base(title, onClick, shortcu)
        {
            parent.MenuItems.Add(this);
        }

        public ContextMenuItemXMLEditor(string title, EventHandler onClick, ContextMenu parent)
            : base(title, onClick)
        {
            parent.MenuItems.Add(this);
        }

        public ContextMenuItemXMLEditor(string title, ContextMenu parent)
            : base(title)
        {
            parent.MenuItems.Add(this);
        }

        private void ContextMenuItemXMLEditor_Click(object sender, EventArgs e)
        {
            // ExecuteDialogKey runs the editor's own action for the stored keys; for example
            // Ctrl+Z undoes and Delete deletes.
            this.mArea.ExecuteDialogKey(this.mKeys);
        }
    }
}
