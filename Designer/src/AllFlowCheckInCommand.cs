/*
 * Checks in every flow that is currently checked out. RunWithReport walks all flows in the global
 * data model and calls CheckInOneFlow for each one whose IsCheckOut is true. Each check-in fills
 * the shared 2741 send buffer, runs the adapter and reads the shared receive buffer. When the
 * reply is not success, that flow stays checked out and the loop goes on to the next one. On
 * success the flow is marked checked in, the resource tree is told, the flow's open module and
 * variable documents become read-only, and the property panel is refreshed.
 */
using System.Collections.Generic;
using CIRComm;
using CIRData;
using CIRPub;
using CIRResources;
using WELVEMEX;

namespace Designer
{
    public class AllFlowCheckInCommand : DesignerCommand
    {
        public AllFlowCheckInCommand()
        {
            
            WaitText = "正在签入所有流程...";
        }

        private void CheckInOneFlow(CData_Flow mFlow)
        {
            // The send buffer is a shared static object reused for each flow, so it is reset
            // before this flow's fields are written.
            CommInfo.mSendInfo2741.clear();
            CommInfo.mSendInfo2741.uniqueid = Global.UniqueID;

            CommInfo.mSendInfo2741.svrid = mFlow.Parent.Parent.CtlNode.CtlID;
            CommInfo.mSendInfo2741.appid = mFlow.Parent.Parent.AppID;
            CommInfo.mSendInfo2741.flowid = mFlow.FlowID;
            CIRAdapters.MAdapter2741.Run();

            // Returning here only skips this flow. The caller's loop continues, so each failing
            // flow shows its own error box.
            if (CommInfo.mRecvInfo2741.XYM != ERetCode.success)
            {
                CIRMessageBox.ShowError(string.Format("流程签入失败!\r\n\r\n原因:{0}",CommInfo.mRecvInfo2741.retmsg));
                return;
            }



            mFlow.IsCheckOut = false;

            Global.MainForm.MAvalonDockCtl.MDockableContentResourceTree.MUserControlResourceTree.SetFlowCheckIn(mFlow);


            // A module document is matched to its flow through MDataModul.Parent.Parent. A
            // variable document is matched directly through MDataFlow.
            foreach (object item in Global.MainForm.DocumentHost.Items)
            {
                if (item is DocumentContentModulDesigner)
                {
                    DocumentContentModulDesigner modulDocumentContent = item as DocumentContentModulDesigner;

                    if (modulDocumentContent.MDataModul.Parent.Parent == mFlow)
                    {
                        modulDocumentContent.IsReadOnly = true;
                    }
                }
                else if (item is DocumentContentEditVariable)
                {
                    DocumentContentEditVariable documentEditVariable = item as DocumentContentEditVariable;

                    if (documentEditVariable.MDataFlow == mFlow)
                    {
                        documentEditVariable.IsReadOnly = true;
                    }
                }

            }

            Global.MainForm.MAvalonDockCtl.MDockableContentProperty.Refresh();
        }

        protected override void RunWithReport()
        {
            object selectData = Global.MainForm.MAvalonDockCtl.MDockableContentResourceTree.SelectData;
            List<CData_Flow> flowObjectList = Global.CIRData.GetAllCData_Flow();

            for (int i = 0; i < flowObjectList.Count; i++)
            {
                // Only flows marked checked out are sent. A flow that fails to check in keeps
                // IsCheckOut true.
                if (flowObjectList[i].IsCheckOut == true)
                {
                    CheckInOneFlow(flowObjectList[i]);
                }
            }
        }
    }
}
