/*
 * Deletes the flow selected in the resource tree. CanExecute is enabled only when the selection is
 * a checked-out flow. RunWithReport checks this again, asks for confirmation and sends delete
 * request 2711. Only after the backend succeeds does it close every open document of that flow
 * without a save prompt. It then removes the flow from its parent and clears its compile errors.
 */
using System.Collections.Generic;
using CIRData;
using CIRComm;
using WELVEMEX;
using CIRPub;
using System.Windows;
using System.Windows.Controls;

namespace Designer
{
    public class DeleteFlowCommand:DesignerCommand
    {
        public DeleteFlowCommand()
        {
            WaitText = "正在删除流程...";
        }

        public override bool CanExecute
        {
            get
            {
                // With as, any selection that is not a flow gives null and disables the command.
                CData_Flow selectData = Global.MainForm.MAvalonDockCtl.MDockableContentResourceTree.SelectData as CData_Flow;
                if (selectData == null) return false;
                if (!(selectData.IsCheckOut)) return false;
                
                return true;
            }
        }

        protected override void RunWithReport()
        {
            object selectData = Global.MainForm.MAvalonDockCtl.MDockableContentResourceTree.SelectData;
            if (selectData is CData_Flow)
            {
                CData_Flow flow = selectData as CData_Flow;
                // Run checks the checked-out state again and shows an alert when it does not hold.
                if (flow.IsCheckOut == false)
                { 
                    CIRMessageBox.ShowAlert("流程"+flow.FlowName+"未签出，不能删除");
                    return ;
                }
                MessageBoxResult result = CIRMessageBox.ShowConfirm("是否确定删除流程"+flow.FlowName+"?");
                // Any answer other than Yes leaves everything unchanged.
                if (result == MessageBoxResult.Yes)
                {
                    CommInfo.mSendInfo2711.clear();
                    CommInfo.mSendInfo2711.uniqueid = Global.UniqueID;
                    CommInfo.mSendInfo2711.svrid = flow.Parent.Parent.CtlNode.CtlID;
                    CommInfo.mSendInfo2711.svrname = flow.Parent.Parent.CtlNode.Name;
                    CommInfo.mSendInfo2711.appname = flow.AppName;
                    CommInfo.mSendInfo2711.appid = flow.Parent.Parent.AppID;
                    CommInfo.mSendInfo2711.flowid = flow.FlowID;
                    CommInfo.mSendInfo2711.flowname = flow.FlowName;
                    CIRAdapters.MAdapter2711.Run();
                    // When the backend delete fails, the local model and the open documents are
                    // left untouched.
                    if (CommInfo.mRecvInfo2711.XYM != ERetCode.success)
                    {
                        CIRMessageBox.ShowError("后台删除失败");
                        return ;
                    }
                     

                    ItemCollection itemcol = Global.MainForm.DocumentHost.Items;

                    // The items are copied into a list first, so that closing documents, which can
                    // change DocumentHost.Items, does not disturb the loop.
                    List<object> list = new List<object>();
                    for (int i = 0; i < itemcol.Count; i++)
                    {
                        list.Add(itemcol[i]);
                    }
                    for (int i = 0; i < list.Count; i++)//移除所有在工作台中已经打开的流程
                    {
                        if (list[i] is DocumentContentModulDesigner)
                        {
                            DocumentContentModulDesigner modulDocumentContent = list[i] as DocumentContentModulDesigner;

                            if (modulDocumentContent.MDataModul.Parent.Parent == flow)
                            {
                                modulDocumentContent.MDataModul.IsSave = false; //不出现询问是否保存的对话框
                                // The close handler copies the editor text back into the module,
                                // so the editor gets the reverted text too, or it would ask again.
                                modulDocumentContent.ModulDesigner.XMLEditor.MEditor.Text = modulDocumentContent.MDataModul.XMLString;
                                modulDocumentContent.Close();
                            }
                        }
                        else if (list[i] is DocumentContentEditVariable)
                        {
                            DocumentContentEditVariable documentEditVariable = list[i] as DocumentContentEditVariable;

                            if (documentEditVariable.MDataFlow == flow)
                            {
                                // The variable editor's IsSave is turned off so closing it shows
                                // no save prompt.
                                documentEditVariable.EditVariable.IsSave = false; //不出现询问是否保存的对话框
                                documentEditVariable.Close();
                            }
                        }
                    }

                    // The flow leaves the data model only after its documents are closed. Its
                    // compile error entries are removed next.
                    flow.Parent.Delete(flow);
                    Global.CIRData.DataContainer_CompileErrInfo.ClearByDataObject(flow);
                }
            }
        }
    }
}
