/*
 * Defines designer commands that show a wait message in the status bar while they work.
 * DesignerCommand's DoReportWork sets the message, calls RunWithReport and then resets the bar.
 * Subclasses set WaitText in their constructor and put their work in RunWithReport. NewFlowCommand
 * asks the server for a new flow under the selected application and mirrors it locally.
 * DeleteOneJobCommand removes the selected job of the active module designer when its flow is
 * checked out.
 */
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Threading;

using WELVEMEX;
using CIRData;
using CIRPub;
using CIRComm;
using CIRResources;

namespace Designer
{
    // 设计器命令基类
    public class DesignerCommand : AbstractCommand
    {
        protected string WaitText { set { mWaitText = value; } }
        protected virtual void RunWithReport()
        {
        }
        /// <summary>
        /// Runs the subclass work between setting and resetting the status bar text, pausing 100 ms
        /// on each side of it.
        /// </summary>
        protected override void DoReportWork()
        {
            Global.MainForm.MStatusBar.SetWaitText(mWaitText);
            Thread.Sleep(100);
            RunWithReport();
            Thread.Sleep(100);
            Global.MainForm.MStatusBar.Reset();
        }
        // 等待文本
        string mWaitText = "正在执行...";
    }

    /// <summary>
    /// 用户退出
    /// </summary>
    public class SystemLoginoffCommand : DesignerCommand
    {
        public override void Run()
        {
            
        }
    }

 
    // 新增流程
    public class NewFlowCommand : DesignerCommand
    {

        public NewFlowCommand()
        {
            WaitText = "正在创建新项...";
        }

        protected override void RunWithReport()
        {
            object data = Global.MainForm.MAvalonDockCtl.MDockableContentResourceTree.SelectData;
            // Only an application selected in the resource tree starts a request; any other
            // selection does nothing.
            if (data is CData_App)
            {
                CData_App pData = data as CData_App;
 
                // The request object is shared, so it is cleared before filling to drop fields
                // left by a previous request. An empty flow name is sent, and the new name comes
                // back in the reply.
                CIRComm.CommInfo.mSendInfo2710.clear();
                CIRComm.CommInfo.mSendInfo2710.uniqueid = Global.UniqueID;
                CIRComm.CommInfo.mSendInfo2710.svrid =pData.CtlNode.CtlID;
                CIRComm.CommInfo.mSendInfo2710.svrname = pData.CtlNode.Name;
                CIRComm.CommInfo.mSendInfo2710.appid = pData.AppID;
                CIRComm.CommInfo.mSendInfo2710.appname = pData.AppName;
     
                CIRComm.CommInfo.mSendInfo2710.flowname = string.Empty;

                {
                    CIRComm.CIRAdapters.MAdapter2710.Run();

                    // Any return code other than success shows the server's message and stops
                    // before anything is created locally.
                    if (CIRComm.CommInfo.mRecvInfo2710.XYM != CIRComm.ERetCode.success)
                    {
                        CIRMessageBox.ShowError(("后台新增失败\r\n原因:" + CIRComm.CommInfo.mRecvInfo2710.retmsg));
                        return;
                    }

                    // 接受后台返回的流程名
                    string flowName = CIRComm.CommInfo.mRecvInfo2710.newflowname;

                    // The local flow is created only after the server reports success, so a flow
                    // is never added locally without a server record.
                    CData_Flow flow = (data as CData_App).DataContainer_Flow.Create(flowName);

                    if (flow == null)
                    {
                        CIRMessageBox.ShowError("后台新增成功，但前台新增失败");
                        return;
                    }
                    // The server's flow id is stored on the new flow, and the flow starts checked
                    // out.
                    flow.FlowID = CIRComm.CommInfo.mRecvInfo2710.newflowid;
                    flow.IsCheckOut = true;
                    // 此处强制设置为签出状态

                    // 不能主动触发 否则 左侧树在创建新的时候 最外层的节点收缩
                    data = Global.MainForm.MAvalonDockCtl.MDockableContentResourceTree.SelectData;
                    // The new flow gets a MainModul module only when the tree's selection, read
                    // again after Create, is now a flow.
                    if (data is CData_Flow)
                    {
                        flow.DataContainer_Modul.Create("MainModul");
                    }
                }
            }
        }
    }

    // 删除选定任务(包括任务组)
    class DeleteOneJobCommand : DesignerCommand
    {
        public DeleteOneJobCommand()
        {
            WaitText = "正在删除任务...";
        }

        protected override void RunWithReport()
        {
            // Works only when the active document is a module designer. A null module or a null
            // job container ends the command without a message.
            if (Global.MainForm.dockManager.ActiveContent is DocumentContentModulDesigner)
            {
                DocumentContentModulDesigner designer = Global.MainForm.dockManager.ActiveContent as DocumentContentModulDesigner;
                if (designer.MDataModul == null) return;
                if (designer.MDataModul.DataContainer_Job == null) return;
                // The module's grandparent carries the check-out state and the flow name; a flow
                // that is not checked out only raises an alert.
                if (!designer.MDataModul.Parent.Parent.IsCheckOut)
                {
                    CIRMessageBox.ShowAlert(string.Format("流程{0}未签出,不能删除!", designer.MDataModul.Parent.Parent.FlowName));
                    return;
                }
                designer.MDataModul.DataContainer_Job.Delete(designer.MDataModul.DataContainer_Job.SelectedJob);
            }
        }

        /// 未签出时 禁用一些功能
        public override bool CanExecute
        {
            get
            {
                // Mirrors the checks in RunWithReport, so the command is disabled in exactly the
                // cases where it would refuse.
                DocumentContentModulDesigner designer = Global.MainForm.dockManager.ActiveContent as DocumentContentModulDesigner;

                if (designer == null || designer.MDataModul == null)
                { return false; }
                if (designer.MDataModul.DataContainer_Job == null)
                { return false; }
                if (!designer.MDataModul.Parent.Parent.IsCheckOut)
                { return false; }

                return true;
            }
        }
    }
}
