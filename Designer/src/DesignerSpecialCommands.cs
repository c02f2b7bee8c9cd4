/*
 * Designer commands that act on the item selected in the resource tree or on the find panel. Each
 * reads the current selection from the main form's resource tree pane. The module command opens or
 * focuses that module's designer. The check-out command sends a request through the 2740 adapter,
 * rebuilds the flow from the returned XML and module code, recompiles it and puts it back into the
 * tree at its old position. The find commands either open the find-and-replace pane or copy its
 * options into a search helper and run the next search.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using WELVEMEX;
using CIRPub;
using CIRData;
using CIRComm;

namespace Designer
{
    public class ShowModulDesignerCommand : DesignerCommand
    {
 

        /// <summary>
        /// Does nothing unless the selection is a module. If a designer for that module is already
        /// open, it is shown and activated; if none exists, the shared XML editor command runs
        /// instead.
        /// </summary>
        public override void Run()
        {

            object data = Global.MainForm.MAvalonDockCtl.MDockableContentResourceTree.SelectData;
            if (data is CData_Modul)
            {
                CData_Modul modul = data as CData_Modul;
                DocumentContentModulDesigner module = Global.MainForm.MAvalonDockCtl.FindDocumentContentModulDesignerByModulObject(modul);
                if (module == null)
                {
                    Commands.CMDShowModulXmlEditor.Run();
                    return;
                }
                module.Show(Global.MainForm.dockManager);
                module.Activate();
            }
        }
    }

    public class FlowCheckOutCommand : DesignerCommand
    {
        public FlowCheckOutCommand()
            : base()
        {
            WaitText = "正在签出流程...";
        }

 

        /// <summary>
        /// Relies on CanExecute having checked that the selection is a flow. The request is built
        /// from that flow, and the reply replaces it.
        /// </summary>
        protected override void RunWithReport()
        {
            object data = Global.MainForm.MAvalonDockCtl.MDockableContentResourceTree.SelectData;
            CData_Flow flow = data as CData_Flow;

            // Cleared first so that values from an earlier 2740 request do not carry over into
            // this one.
            CommInfo.mSendInfo2740.clear();
            CommInfo.mSendInfo2740.svrid = flow.Parent.Parent.CtlNode.CtlID;
            CommInfo.mSendInfo2740.appid = flow.Parent.Parent.AppID;
            CommInfo.mSendInfo2740.flowid = flow.FlowID;
            CommInfo.mSendInfo2740.uniqueid = Global.UniqueID;
            CIRAdapters.MAdapter2740.Run();

            // On failure the error text from the reply is shown, and the tree and the open editors
            // are left as they were.
            if (CommInfo.mRecvInfo2740.XYM != ERetCode.success)
            {
                CIRMessageBox.ShowError("流程签出失败!\r\n\r\n原因:" + CommInfo.mRecvInfo2740.retmsg);
                return;
            }

            //关闭编辑器窗口
            Global.MainForm.MAvalonDockCtl.CloseAllDocumentForOneFlow(flow);


            // The old flow node's index under its parent is recorded so that the rebuilt flow can
            // be inserted in the same place.
            UserControlResourceTree resourceTree = Global.MainForm.MAvalonDockCtl.MDockableContentResourceTree.MUserControlResourceTree;
            CIRTreeViewItem oneFlowItem=resourceTree.MTreeView.FindItemFromRootByTag(flow);
            if(oneFlowItem==null)
            {return;}
            CIRTreeViewItem appNode = (oneFlowItem.Parent) as CIRTreeViewItem;

            int index = appNode.Items.IndexOf(oneFlowItem);


            // field 1 of the reply text is the flow XML and field 2 is the module code list. Each
            // item in that list holds a module name and its code text.
            string flowinfo = CommInfo.mRecvInfo2740.flowinfo;
            if (flowinfo!=null)
            {
                CData_App appData = Global.CIRData.GetDataObject_App(flow.AppName);
                //删除旧流程
                appData.DataContainer_Flow.Delete(flow);


                //添加新流程

                string xml = PubBase.base_GetValue(flowinfo, "0B57E56505C2", 1);
                string codes = PubBase.base_GetValue(flowinfo, "0B57E56505C2", 2);

                CData_Flow flowData = Global.CIRData.ParFlowFile.ConvertFromXML(xml);
                appData.DataContainer_Flow.Add(flowData);

                // Entries are read by 1-based index until base_GetValue returns null. For example,
                // with three entries count3 takes the values 1, 2 and 3, and the loop stops at 4.
                // Entries missing a name or code are skipped, and names not found in the new flow
                // are ignored.
                int count3 = 1;
                while (true)
                {
                    string code = PubBase.base_GetValue(codes, "0B57E56505C3", count3);
                    if (code == null)
                    {
                        break;
                    }

                    string modulName = PubBase.base_GetValue(code, "0B57E56505C4", 1);
                    string modulstr = PubBase.base_GetValue(code, "0B57E56505C4", 2);
                    if (modulName == null || modulstr == null)
                    {
                        count3++;
                        continue;
                    }
                    CData_Modul md = flowData.DataContainer_Modul.GetByName(modulName);
                    if (md != null)
                    {
                        md.XMLString = modulstr;
                        Global.CIRData.CIRCompile.CompileModulCodeToTree(md);
                    }
                    count3++;
                }
                // The flow is compiled only after each module's code has been compiled into its
                // tree.
                Global.CIRData.CIRCompile.CompileFlow(flowData);




                // Inserted at the recorded index so that the flow keeps its position among its
                // siblings, and then selected.
                oneFlowItem = resourceTree.InsertOneNode(appNode, flowData,index);
                oneFlowItem.IsSelected = true;

               Global.MainForm.MAvalonDockCtl.MDockableContentResourceTree.MUserControlResourceTree.SetFlowCheckOut();
                flowData.IsCheckOut = true;
                //重刷新属性视图
                Global.MainForm.MAvalonDockCtl.MDockableContentProperty.Refresh();

                Global.MainForm.MAvalonDockCtl.ShowModulDesignerJobRelation(flowData.StartModul);
            }
        }

        /// <summary>
        /// True only when the resource tree selection is a flow.
        /// </summary>
        public override bool CanExecute
        {
            get
            {
                object data = Global.MainForm.MAvalonDockCtl.MDockableContentResourceTree.SelectData;
                CData_Flow flow = data as CData_Flow;
                if (flow == null)
                {
                    return false;
                }
                return true;
            }
        }
    }

    class FindAndReplaceCommand : DesignerCommand
    {
        public FindAndReplaceCommand()
            : base()
        {
            WaitText = "正在查找...";
        }
        /// <summary>
        /// Opens the find-and-replace pane as a floating window over the main dock manager.
        /// </summary>
        protected override void RunWithReport()
        {
            Global.MainForm.MAvalonDockCtl.MDockableContentFindAndReplace.ShowAsFloatingWindow(Global.MainForm.dockManager, true);
        }
    }
    public class TextEditorFindNextCommand : DesignerCommand
    {
        /// <summary>
        /// One helper is kept for each command instance, and its options are overwritten from the
        /// find panel on every run.
        /// </summary>
        CtlSearchAndReplace mCtlSearchAndReplace = new CtlSearchAndReplace();
        public override void Run()
        {
            mCtlSearchAndReplace.LookFor = Global.MainForm.MAvalonDockCtl.DocumentContentFindAndReplace.FindAndReplace.SearchContent;
            mCtlSearchAndReplace.MDealRange = Global.MainForm.MAvalonDockCtl.DocumentContentFindAndReplace.SearchGroup;
            mCtlSearchAndReplace.MatchCase = Global.MainForm.MAvalonDockCtl.DocumentContentFindAndReplace.FindAndReplace.MatchCase;
            mCtlSearchAndReplace.MatchWholeWordOnly = Global.MainForm.MAvalonDockCtl.DocumentContentFindAndReplace.FindAndReplace.MatchWholeWordOnly;
            mCtlSearchAndReplace.Find();
            // After the search runs, non-empty search text is added to the history of the search
            // box on the main toolbar.
            if (!string.IsNullOrEmpty(Global.MainForm.MAvalonDockCtl.DocumentContentFindAndReplace.FindAndReplace.SearchContent))
            {
                Global.MainForm.MDesignerToolBarContainer.MCIRMainToolBar1.MSearchComboBox.AddKey(Global.MainForm.MAvalonDockCtl.DocumentContentFindAndReplace.FindAndReplace.SearchContent);
            }
        }
    }






}
