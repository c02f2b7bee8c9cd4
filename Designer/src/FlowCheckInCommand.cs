/*
 * Checks in the flow selected in the resource tree through a server request. RunWithReport first
 * refuses when an open module designer or variable editor belonging to that flow has unsaved
 * changes, activating that document. Otherwise it fills the request fields for message 2741, runs
 * the matching adapter and checks the reply code. On success it marks the flow as not checked out,
 * updates the tree, makes every open document of the flow read-only and refreshes the property
 * panel. CanExecute enables the command only while the tree selection is a flow.
 */
using System;
using System.Windows.Forms;
using CIRComm;
using CIRData;
using CIRPub;
using ICSharpCode.TextEditor.Gui.CompletionWindow;

namespace Designer
{
    /// <summary>
    /// 流程签入命令
    /// </summary>
    public class FlowCheckInCommand : DesignerCommand
    {

        public FlowCheckInCommand()
            : base()
        {
            // Sets the in-progress text for this check-in command.
            WaitText = "正在签入流程...";
        }

        /// <summary>
        /// Returns true at the first open document of this flow that has unsaved changes, after
        /// telling the user and activating it; returns false when none has. A module designer
        /// belongs to the flow when its module's grandparent is the flow object; a variable editor
        /// belongs to it when its MDataFlow is the flow.
        /// </summary>
        bool IsFlowModi(CData_Flow flowobject)
        {
            foreach (var item in Global.MainForm.DocumentHost.Items)
            {
                if (item is DocumentContentModulDesigner)
                {
                    DocumentContentModulDesigner doc = item as DocumentContentModulDesigner;
                    // Reference comparison: documents of other flows are skipped.
                    if (doc.MDataModul.Parent.Parent != flowobject) continue;
                    if (doc.MDataModul.IsXMLChanged)
                    {
                        CIRMessageBox.ShowInfo(String.Format("流程{0}未保存，不能签入", doc.MDataModul.FlowName));
                        doc.Activate();
                        return true;
                    }
                }
                else if (item is DocumentContentEditVariable)
                {
                    DocumentContentEditVariable doc = item as DocumentContentEditVariable;
                    if (doc.MDataFlow == flowobject)
                    {
                        if (doc.EditVariable.IsChanged == true)
                        {
                            CIRMessageBox.ShowInfo(String.Format("流程{0}未保存，不能签入", doc.MDataFlow.FlowName));
                            doc.Activate();
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        
        protected override void RunWithReport()
        {
            // The selection is read again here; the as-cast gives null when it is not a flow.
            object obj = Global.MainForm.MAvalonDockCtl.MDockableContentResourceTree.SelectData;

            CData_Flow flowobject = obj as CData_Flow;

            if(IsFlowModi(flowobject))
            {
                return;
            }

            // The shared request object is cleared, then filled with the session ID, the server
            // and app IDs taken from the flow's grandparent, and the flow ID.
            CommInfo.mSendInfo2741.clear();
            CommInfo.mSendInfo2741.uniqueid = Global.UniqueID;
            CommInfo.mSendInfo2741.svrid = flowobject.Parent.Parent.CtlNode.CtlID;
            CommInfo.mSendInfo2741.appid = flowobject.Parent.Parent.AppID;
            CommInfo.mSendInfo2741.flowid = flowobject.FlowID;
            CIRAdapters.MAdapter2741.Run();
            // The reply is read from mRecvInfo2741 right after Run returns; any code other than
            // success shows the server's retmsg and returns before any local state changes.
            if (CommInfo.mRecvInfo2741.XYM != ERetCode.success)
            {
                CIRMessageBox.ShowError(String.Format("流程签入失败!\r\n\r\n原因:{0}", CommInfo.mRecvInfo2741.retmsg));
                return;
            }
            // Local state changes only after the server reports success.
            flowobject.IsCheckOut = false;
            Global.MainForm.MAvalonDockCtl.MDockableContentResourceTree.MUserControlResourceTree.SetFlowCheckIn(flowobject);
            {
                // Uses the same matching as IsFlowModi and sets every matching open document
                // read-only.
                foreach (var item in Global.MainForm.DocumentHost.Items)
                {
                    if (item is DocumentContentModulDesigner)
                    {
                        DocumentContentModulDesigner doc = item as DocumentContentModulDesigner;
                        if (doc.MDataModul.Parent.Parent == flowobject)
                        {
                            doc.IsReadOnly = true;
                        }
                    }
                    else if (item is DocumentContentEditVariable)
                    {
                        DocumentContentEditVariable doc = item as DocumentContentEditVariable;
                        if (doc.MDataFlow == flowobject)
                        {
                            doc.IsReadOnly = true;
                        }
                    }
                }
            }
            // Refreshes the property panel after the flow's check-in state has changed.
            Global.MainForm.MAvalonDockCtl.MDockableContentProperty.Refresh();
        }
        

        /// <summary>
        /// 静态菜单项或工具栏命令是否可用序(一般放执行条件)
        /// </summary>
        public override bool CanExecute
        {
            get
            {
                object obj = Global.MainForm.MAvalonDockCtl.MDockableContentResourceTree.SelectData;
                CData_Flow flowobject = obj as CData_Flow;
                
                // Any selection that is not a flow, including none, disables the command;
                // check-out state is not tested here.
                if (flowobject == null)
                {
                    return false;
                }

                return true;
            }
        }
    }
}
