/*
 * Deletes the module selected in the resource tree, first on the server and then in local data.
 * CanExecute disables the command while the selected flow, module or module container belongs to a
 * flow that is not checked out. RunWithReport rechecks that a module is selected, refuses the
 * flow's start module and asks for confirmation. It then sends request 2721 through the CommInfo
 * buffers. Only on a success reply does it close any open designer for the module, remove the
 * module from its container and clear its compile errors.
 */
using System.Windows;
using WELVEMEX;
using CIRData;
using CIRComm;
using CIRPub;
using AvalonDock;

namespace Designer
{
    public class DeleteModulCommand : DesignerCommand
    {
        public DeleteModulCommand()
        {
            WaitText = "正在删除模块...";
        }

        /// <summary>
        /// Resolves the selection to a module container and returns false only when that
        /// container's flow is not checked out; any other selection, including none, returns true.
        /// </summary>
        public override bool CanExecute
        {
            get
            {
                CDataContainer_Modul datacontedelete = null;
                object selected = Global.MainForm.MAvalonDockCtl.MDockableContentResourceTree.SelectData;
                if (selected is CData_Flow)
                {
                    datacontedelete = (selected as CData_Flow).DataContainer_Modul; 
                }
                else if (selected is CData_Modul)
                {
                    datacontedelete = (selected as CData_Modul).Parent;
                }
                else if (selected is CDataContainer_Modul)
                {
                    datacontedelete = (selected as CDataContainer_Modul);
                }
                if (datacontedelete != null && (!datacontedelete.Parent.IsCheckOut))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// Only a CData_Modul selection does anything here; a flow or container selection can pass
        /// CanExecute but then ends with no action.
        /// </summary>
        protected override void RunWithReport()
        {
            object selected = Global.MainForm.MAvalonDockCtl.MDockableContentResourceTree.SelectData;
            if (selected is CData_Modul)
            {
                CData_Modul mod = selected as CData_Modul;
                // The module can be deleted only while its flow is checked out.
                if (!mod.Parent.Parent.IsCheckOut)
                {
                    CIRMessageBox.ShowAlert("流程" + mod.FlowName + "未签出，不能删除其模块");
                    return;
                }
                // The flow's start module can never be deleted, even while the flow is checked
                // out.
                if (mod.Parent.Parent.StartModul == mod)
                {
                    CIRMessageBox.ShowAlert("该模块是主模块，不能删除");
                    return;
                }
                MessageBoxResult ret = CIRMessageBox.ShowConfirm("确认删除 " + mod.ModulName + " 模块?");
                if (ret != MessageBoxResult.Yes)
                {
                    return;
                }
                // clear() resets the send buffer before this module's fields are filled. Four
                // Parent steps lead from the module to the application node, which supplies the
                // server id, server name and app id.
                CommInfo.mSendInfo2721.clear();
                CommInfo.mSendInfo2721.uniqueid = Global.UniqueID;
                CommInfo.mSendInfo2721.svrid = mod.Parent.Parent.Parent.Parent.CtlNode.CtlID;
                CommInfo.mSendInfo2721.svrname = mod.Parent.Parent.Parent.Parent.CtlNode.Name;
                CommInfo.mSendInfo2721.appname = mod.AppName;
                CommInfo.mSendInfo2721.appid = mod.Parent.Parent.Parent.Parent.AppID;
                CommInfo.mSendInfo2721.flowname = mod.FlowName;
                CommInfo.mSendInfo2721.flowid = mod.Parent.Parent.FlowID;
                CommInfo.mSendInfo2721.modulname = mod.ModulName;
                CIRAdapters.MAdapter2721.Run();
                // Local data changes only after the server reports success; on any other code the
                // module stays and an error box is shown.
                if (CommInfo.mRecvInfo2721.XYM == ERetCode.success)
                {
                    DocumentContentModulDesigner doc = Global.MainForm.MAvalonDockCtl.FindDocumentContentModulDesignerByModulObject(mod) as DocumentContentModulDesigner;
                    if (doc != null)
                    {
                        // The editor text is copied into the module and the module is marked saved
                        // before the document is closed.
                        mod.XMLString = doc.ModulDesigner.XMLEditor.MEditor.Text;
                        mod.IsSave = true;
                        doc.Close();
                    }
                    mod.Parent.Delete(mod);
                    // Compile errors tied to the deleted module are removed, so the error list
                    // holds no entries for it.
                    Global.CIRData.DataContainer_CompileErrInfo.ClearByDataObject(mod);
                }
                else
                {
                    CIRMessageBox.ShowError("后台删除失败");
                }
            }
        }        
    }
}
