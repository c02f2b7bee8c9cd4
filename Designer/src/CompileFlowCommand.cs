/*
 * Compiles every flow that has a module or variable document open. Deal saves all documents,
 * gathers the owning flows into flowlist, and shows and clears the compile info pane. Each flow is
 * then compiled locally. Flows with no local errors are sent to the backend with request 2601.
 * Each flow adds exactly one to either the success count or the failure count, and the two counts
 * are written as a summary at the end. flowlist is instance state that Deal clears both before
 * gathering and after the summary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CIRPub;
using CIRResources;
using WELVEMEX;
using CIRData;
using System.Windows.Controls;
using CIRComm;

namespace Designer
{
    public class CompileFlowCommand : DesignerCommand
    {

        //执行命令
        protected override  void RunWithReport()
        {
            Deal();
        }
        //检测是否可以执行
        public override bool CanExecute
        {
            get
            {
                // The command is disabled while the application is in its wait state, so a compile
                // cannot start while another command is running.
                return !CIRPub.CIRApplication.IsWait;
            }
        }

        /// <summary>
        /// This queue is filled by AddFlowToList during Deal and emptied again at the end of Deal.
        /// </summary>
        List<CData_Flow> flowlist = new List<CData_Flow>(); //流程对象编译队列

        public CompileFlowCommand()
        {
            WaitText = "正在编译流程...";
        }

        //将流程加入到编译队列
        private void AddFlowToList(CData_Flow flowobject)
        {
            // Skips duplicates, so a flow with several open modules is compiled once. Terminated
            // flows (fstEnd) are never compiled; fstQuit is a new flow's default state.
            if (flowlist.IndexOf(flowobject)>=0 || flowobject.State == EFlowState.fstEnd)
                return;

            flowlist.Add(flowobject);
        }

        private void Deal()
        {
            int compileok = 0, compileerr = 0;

            Global.MainForm.MStatusBar.SetWaitText("编译前开始自动保存...");

            //自动保存所有文档
            Commands.CMDSaveAllDocument.Run();

            // The queue is cleared first so flows left from an earlier run are not compiled again.
            flowlist.Clear();
            //加入显示区存在的流程
            ItemCollection itemcol = Global.MainForm.DocumentHost.Items;
            foreach (object o in itemcol)
            {
                if (o is DocumentContentModulDesigner)
                {
                    DocumentContentModulDesigner modulDesigner = o as DocumentContentModulDesigner;
                    AddFlowToList(modulDesigner.MDataModul.Parent.Parent);
                }
                else if (o is DocumentContentEditVariable)
                {
                    DocumentContentEditVariable variableControl = o as DocumentContentEditVariable;
                    AddFlowToList(variableControl.MDataFlow as CData_Flow);
                }
            }

            // When no module or variable document is open, Deal returns before the pane is shown
            // or any compile info is cleared.
            if (flowlist.Count <= 0)
                return;

            //激活编译信息窗口
            Global.MainForm.MAvalonDockCtl.MDockableContentFlowCompileInfo.Show();
            Global.MainForm.MAvalonDockCtl.MDockableContentFlowCompileInfo.CompileForm.IsCompileBegin = true;

            //清空编译信息
            Global.CIRData.MCompileInfo.Clear();
            Global.CIRData.DataContainer_CompileErrInfo.List.Clear();
            // The combo box gets an all entry here, then one entry per compiled flow name inside
            // the loop below.
            Global.MainForm.MAvalonDockCtl.MDockableContentFlowCompileInfo.CompileForm.ComboBox.Items.Add("全部");



            foreach (CData_Flow item in flowlist)
            {
                Global.CIRData.CIRCompile.CompileFlow(item);//编译每个流程


                // Only entries of type Error whose AppName and FlowName both match this flow are
                // counted. A flow with only warnings or messages still goes on to the backend
                // compile.
                int errorCount = (from i in Global.CIRData.DataContainer_CompileErrInfo.List
                             where i.AppName == item.AppName && i.FlowName == item.FlowName && i.InfoType == EComileInfoType.Error
                             select i).ToList().Count;
                // A flow with local errors counts as a failure and is never sent to the backend.
                if (errorCount > 0)
                {
                    compileerr++;
                }
                else
                {
                    Global.MainForm.MStatusBar.SetWaitText(string.Format("后台正在编译流程{0}", item.FlowName));
                    Global.CIRData.MCompileInfo.Add(item.FlowName, string.Format("流程{0}前台编译成功，开始后台编译... ...", item.FlowName), EComileInfoType.Message);
                    CommInfo.mSendInfo2601.clear();
                    CommInfo.mSendInfo2601.svrid = item.Parent.Parent.CtlNode.CtlID;
                    CommInfo.mSendInfo2601.appid = item.Parent.Parent.AppID;
                    CommInfo.mSendInfo2601.flowid = item.FlowID;
                    CIRAdapters.MAdapter2601.Run();
                    // A non-success reply counts as a failure and adds a backend error line for
                    // that flow.
                    if (CommInfo.mRecvInfo2601.XYM == ERetCode.success)
                    {
                        compileok++;
                    }
                    else
                    {
                        compileerr++;
                        Global.CIRData.MCompileInfo.Add(item.FlowName, "后台编译异常", EComileInfoType.Error);
                    }
                }
                Global.MainForm.MAvalonDockCtl.MDockableContentFlowCompileInfo.CompileForm.ComboBox.Items.Add(item.FlowName);
            }

            //显示编译结果
            Global.CIRData.MCompileInfo.Add("=============================================================", EComileInfoType.Error);
            Global.CIRData.MCompileInfo.Add("本次编译完成", EComileInfoType.Error);
            Global.CIRData.MCompileInfo.Add("    编译流程数：" + flowlist.Count, EComileInfoType.Error);
            Global.CIRData.MCompileInfo.Add("    成功流程数：" + compileok, EComileInfoType.Error);
            Global.CIRData.MCompileInfo.Add("    失败流程数：" + compileerr, EComileInfoType.Error);
            Global.CIRData.MCompileInfo.Add("=============================================================", EComileInfoType.Error);
            Global.CIRData.MCompileInfo.Add("  ", EComileInfoType.Message);

            flowlist.Clear();

            // The pane's compile flag is turned off again only after every flow and the summary
            // have been processed.
            Global.MainForm.MAvalonDockCtl.MDockableContentFlowCompileInfo.CompileForm.IsCompileBegin = false;
            Global.MainForm.MStatusBar.SetWaitText("编译成功");
        }
    }
}
