/*
 * Builds the designer's docking layout and keeps its side panels in step with whichever document
 * is active. The constructor fills the main form's tree, node box, property and message panels,
 * then listens for active-content changes and for newly added compile errors. Modul designer
 * documents and flow variable editors are found or created in the main form's DocumentHost. When
 * one becomes active, ControlDockContent points the property panel at the selected job or clears
 * it, and sets the node box's null state. Saving, or closing with unsaved changes, sends the
 * edited data through a shared CommInfo request and reply pair, and a failed save keeps the
 * document open.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
namespace Designer
{
    /// <summary>
    /// The DockingManager passed in is kept for the active-content handler and the two Control
    /// methods, which read its ActiveContent and ActiveDocument. Panels and documents are placed
    /// through Global.MainForm.
    /// </summary>
    public class AvalonDockCtl
    {
        //布局源，主要布局数据
        private AvalonDock.DockingManager dockingManager;

        //私有实体,Dock窗体对象
        private DockableContentResourceTree mDockableContentResourceTree;
        /// <summary>
        /// InitLayOut creates each panel field once; after that the fields are only read, through
        /// the properties, the Show methods and the event handlers.
        /// </summary>
        private DockableContentNodeBox mDockableContentNodeBox;
        private DockableContentProperty mDockableContentProperty;
        private DockableContentErrMsg mDockableContentErrMsg;
        private DockableContentSearchResult mDockableContentSearchResult;
        private DockableContentFindAndReplace mDockableContentFindAndReplace;
        private DockableContentFlowCompileInfo mDockableContentFlowCompileInfo;

        //初始化布局
        private void InitLayOut()
        {
            //资源树
            mDockableContentResourceTree = new DockableContentResourceTree(Global.CIRData);
            Global.MainForm.treePanel.Items.Add(mDockableContentResourceTree);
            //节点盒子
            mDockableContentNodeBox = new DockableContentNodeBox(Global.CIRData.DataContainer_JobType.List);
            Global.MainForm.nodeBoxPanel.Items.Add(mDockableContentNodeBox);
            mDockableContentNodeBox.Hide();

            //属性
            mDockableContentProperty = new DockableContentProperty();
            // The property panel starts with a plain new object as its selection, before any job
            // or tree item has been picked.
            mDockableContentProperty.SelectedObject = new object();
            Global.MainForm.propertyPanel.Items.Add(mDockableContentProperty);

            //错误信息
            mDockableContentErrMsg = new DockableContentErrMsg();
            // The error, search and compile-check panels share msgPanel and all start hidden;
            // DataContainer_CompileErrInfo_ListAdd reopens the error panel later.
            Global.MainForm.msgPanel.Items.Add(mDockableContentErrMsg);
            mDockableContentErrMsg.Hide();

            //搜索结果
            mDockableContentSearchResult = new DockableContentSearchResult();
            Global.MainForm.msgPanel.Items.Add(mDockableContentSearchResult);
            mDockableContentSearchResult.Hide();

            //流程检查结果
            mDockableContentFlowCompileInfo = new DockableContentFlowCompileInfo();
            Global.MainForm.msgPanel.Items.Add(mDockableContentFlowCompileInfo);
            mDockableContentFlowCompileInfo.Hide();

            mDockableContentFindAndReplace = new DockableContentFindAndReplace();
        }

        /// <summary>
        /// Returns the same instance as MDockableContentFindAndReplace.
        /// </summary>
        public DockableContentFindAndReplace DocumentContentFindAndReplace
        {
            get { return mDockableContentFindAndReplace; }
        }

        /// <summary>
        /// Scans DocumentHost.Items for the modul designer whose MDataModul equals modul under ==,
        /// and returns null when none does. ShowDocumentContentModulDesigner takes that null as the
        /// cue to create a designer.
        /// </summary>
        public DocumentContentModulDesigner FindDocumentContentModulDesignerByModulObject(CIRData.CData_Modul modul)
        {
            ItemCollection items = Global.MainForm.DocumentHost.Items;

            foreach(Object obj in items)
            {
                if (obj is DocumentContentModulDesigner)
                {
                    DocumentContentModulDesigner ret = obj as DocumentContentModulDesigner;
                    if (ret.MDataModul == modul)
                        return ret;
                }
            }
            return null;
        }

        /// <summary>
        /// For a null modul this returns null without touching DocumentHost. Otherwise the new
        /// designer is added to the host with its Closing and tab-change handlers attached; showing
        /// and activating it are left to the caller.
        /// </summary>
        public DocumentContentModulDesigner CreateDocumentContentModulDesigner(CIRData.CData_Modul modul)
        {
            if (modul != null)
            {
                DocumentContentModulDesigner designer = new DocumentContentModulDesigner(modul);
                Global.MainForm.DocumentHost.Items.Add(designer);

                System.ComponentModel.CancelEventArgs args = new System.ComponentModel.CancelEventArgs(true);
                // designer_Closing asks whether to save unsaved XML and can cancel the close.
                designer.Closing += designer_Closing;
                designer.ModulDesigner.TabItemChanged += ModulDesigner_TabItemChanged;
                
                return designer;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Runs when a modul designer switches between its view side (IsShowView true) and its XML
        /// editor side, and carries the current state across so both sides show the same module and
        /// job.
        /// </summary>
        private void ModulDesigner_TabItemChanged(object sender, EventArgs e)
        {
            if (sender is UserControlModulDesigner)
            {
                UserControlModulDesigner designer = sender as UserControlModulDesigner;
                if (designer.IsShowView)
                {
                    // A null or empty editor text is never copied back, so a blank editor cannot
                    // overwrite XMLString; a differing, non-empty text replaces it before the
                    // module is recompiled.
                    if (designer.XMLEditor.MEditor.Text != null && designer.XMLEditor.MEditor.Text != ""
                        && designer.XMLEditor.MEditor.Text != designer.MDataModul.XMLString)
                    {
                        designer.MDataModul.XMLString = designer.XMLEditor.MEditor.Text;                        
                    }
                    // Compiling comes first, so the drawing, the tree and the totals panel are
                    // refreshed after the module's job tree has been rebuilt.
                    Global.CIRData.CIRCompile.CompileModulCodeToTree(designer.MDataModul);
                    designer.RelationForm.MDrawFlow.Draw();
                    designer.TreeForm.LoadTree();
                    designer.RefreshModulTotalPanle();

                    // The property panel is set to the job that was selected before the caret
                    // lookup below, and the loop may then change that selection.
                    Global.MainForm.MAvalonDockCtl.mDockableContentProperty.SelectedObject = designer.MDataModul.DataContainer_Job.SelectedJob;
                    Global.MainForm.MAvalonDockCtl.mDockableContentNodeBox.IsShowNull = false;

                    // Example: the caret is in job B and the node list is A, B (not a job node), C
                    // (a job node). B sets isfind, B itself is skipped, and C becomes SelectedJob
                    // before CMDRelationAndTreeToSelected runs.
                    string jobname = designer.XMLEditor.GetCurrJobName();
                    bool isfind = false;

                    // Once the named job is met, isfind stays true, so the first jnaJobNode node at
                    // or after it is selected, not only an exact name match; if the name is never
                    // found nothing is selected.
                    List<CIRData.CData_Job> ls = designer.MDataModul.DataContainer_Job.ToListNode();
                    for (int i = 0; i < ls.Count; i++)
                    {
                        if (ls[i].Name == jobname)
                            isfind = true;

                        if (isfind)
                        {
                            if (ls[i].NodeAttr == CIRData.EJobNodeAttr.jnaJobNode)
                            {
                                designer.MDataModul.DataContainer_Job.SelectedJob = ls[i];
                                Commands.CMDRelationAndTreeToSelected.Run();

                                break;
                            }
                        }
                    }
                }
                else
                {
                    // On the XML side, the editor is refreshed only when its text no longer
                    // matches XMLString.
                    if (designer.XMLEditor.MEditor.Text != designer.MDataModul.XMLString)
                    {
                        designer.XMLEditor.Refresh();
                    }
                    // The property panel is emptied and the node box is set to its null state. If
                    // a job is selected, its name is passed to GotoForJobName on the editor.
                    Global.MainForm.MAvalonDockCtl.mDockableContentProperty.SelectedObject = null;
                    Global.MainForm.MAvalonDockCtl.mDockableContentNodeBox.IsShowNull = true;

                    if (designer.MDataModul.DataContainer_Job.SelectedJob != null)
                    {
                        string jobname = designer.MDataModul.DataContainer_Job.SelectedJob.Name;
                        designer.XMLEditor.GotoForJobName(jobname);
                    }
                }
            }
        }

        //获取资源树对象
        public DockableContentResourceTree MDockableContentResourceTree
        {
            get { return mDockableContentResourceTree; }
        }

        //获取节点盒子对象
        public DockableContentNodeBox MDockableContentNodeBox
        {
            get { return mDockableContentNodeBox; }
        }

        //获取属性对象
        public DockableContentProperty MDockableContentProperty
        {
            get { return mDockableContentProperty; }
        }

        //获取错误消息对象
        public DockableContentErrMsg MDockableContentErrMsg
        {
            get{return mDockableContentErrMsg;}
        }

        //获取搜索结果对象
        public DockableContentSearchResult MDockableContentSearchResult
        {
            get { return mDockableContentSearchResult; }
        }

        //获取查找替换对象
        public DockableContentFindAndReplace MDockableContentFindAndReplace
        {
            get { return mDockableContentFindAndReplace; }
        }

        //获取流程检查结果对象
        public DockableContentFlowCompileInfo MDockableContentFlowCompileInfo
        {
            get { return mDockableContentFlowCompileInfo; }
        }

        //显示节点盒子
        public void ShowNodeBox()
        {
            mDockableContentNodeBox.Show();
        }

        //显示资源树
        public void ShowResourceTree()
        {
            mDockableContentResourceTree.Show();
        }
        
        //显示错误消息
        public void ShowErrMsgForm()
        {
            mDockableContentErrMsg.Show();
        }

        //显示搜索结果
        public void ShowSearchResultForm()
        {
            mDockableContentSearchResult.Show();
        }

        //显示属性对象
        public void ShowPropertyForm()
        {
            mDockableContentProperty.Show();
        }

        //显示模块设计器文档对象(可选择显示方式，布置显示还是xml布局显示)
        public DocumentContentModulDesigner ShowDocumentContentModulDesigner(CIRData.CData_Modul modul,bool isshowview)
        {
            // An already open designer for modul is reused: only its mode is set and it is
            // activated, and the property and node box panels are left as they are. A new designer
            // also has those two panels shown for view mode or hidden for XML mode, and is shown
            // in the main form's dock manager before its mode is set.
            DocumentContentModulDesigner designer = this.FindDocumentContentModulDesignerByModulObject(modul);
            if (designer == null)
            {
                designer = this.CreateDocumentContentModulDesigner(modul);
                if (designer != null)
                {
                    //显示属性页和节目盒子
                    if (isshowview)
                    {
                        mDockableContentProperty.Show();
                        mDockableContentNodeBox.Show();
                    }
                    else
                    {
                        mDockableContentProperty.Hide();
                        mDockableContentNodeBox.Hide();
                    }

                    designer.Show(Global.MainForm.dockManager);
                    designer.ModulDesigner.IsShowView = isshowview;
                    designer.Activate();
                }
                else
                {
                    // Reached only for a null modul, since CreateDocumentContentModulDesigner
                    // returns null in that case alone.
                    return null;
                }
            }
            else
            {
                designer.ModulDesigner.IsShowView = isshowview;
                designer.Activate();
            }
            return designer;
        }

        //显示模块设计器, XML编辑
        public DocumentContentModulDesigner ShowModulDesignerXMLEditor(CIRData.CData_Modul modul)
        {
            // The two wrappers differ only in mode: false opens the XML editor side and true the
            // relation view side.
            return ShowDocumentContentModulDesigner(modul, false);
        }

        //显示模块设计器, 流程关系
        public DocumentContentModulDesigner ShowModulDesignerJobRelation(CIRData.CData_Modul modul)
        {
            return ShowDocumentContentModulDesigner(modul, true);
        }

        //XML编辑窗口关闭事件
        private void designer_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (sender is DocumentContentModulDesigner)
            {
                DocumentContentModulDesigner designer = sender as DocumentContentModulDesigner;
                // The editor text is written into XMLString first, so IsXMLChanged compares
                // against the latest edit; an unchanged module is disposed without a prompt.
                designer.MDataModul.XMLString = designer.ModulDesigner.XMLEditor.MEditor.Text;
                if (designer.MDataModul.IsXMLChanged)
                {
                    // Yes saves through SaveModulDesignerDocument and cancels the close if the
                    // server rejects the save. No sets IsSave to false and disposes. Any other
                    // answer, such as Cancel, cancels the close.
                    MessageBoxResult result = CIRPub.CIRMessageBox.ShowQuestion(
                        "模块" + designer.MDataModul.ModulName + "信息未保存，是否保存退出？");
                    if (result == MessageBoxResult.Yes)
                    {
                        if (!this.SaveModulDesignerDocument(designer))
                        {
                            e.Cancel = true;
                            return;
                        }
                        else
                        {
                            designer.Dispose();
                        }
                    }
                    else if (result == MessageBoxResult.No)
                    {
                        designer.MDataModul.IsSave = false;
                        designer.Dispose();
                    }
                    else  /* result == MessageBoxResult.Cancel*/
                    {
                        e.Cancel = true;
                    }
                }
                else
                {
                    designer.Dispose();
                }
            }
        }

        //流程变异编辑关闭
        private void vareditor_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Unlike designer_Closing, this handler never disposes the editor; it only decides
            // whether the close goes ahead. The as-cast relies on the handler being attached only
            // to variable editors, in ShowFlowVarialbeDesigner.
            DocumentContentEditVariable vareditor = sender as DocumentContentEditVariable;
            if (vareditor.EditVariable.IsChanged)
            {
                MessageBoxResult result = CIRPub.CIRMessageBox.ShowQuestion(
                    "流程" + vareditor.MDataFlow.FlowName + "变量信息未保存，是否保存退出？");
                if (result == MessageBoxResult.Yes)
                {
                    if (!this.SaveVariableDocument(vareditor))
                    {
                        e.Cancel = true; return;
                    }
                }
                else if (result == MessageBoxResult.No)
                {
                    vareditor.EditVariable.IsSave = false;
                }
                else  /* result == MessageBoxResult.Cancel*/
                {
                    e.Cancel = true;
                }
            }
        }

        //保存流程的变量原信息
        public bool SaveVariableDocument(DocumentContentEditVariable vareditor)
        {
            // Returns false for a null editor, and true without any server call when nothing has
            // changed.
            if (vareditor == null)
                return false;
            if (!vareditor.EditVariable.IsChanged)
                return true;
            //旧数据格式
            List<CIRData.CData_Para> tmplsold = new List<CIRData.CData_Para>();
            //新数据格式
            List<CIRData.CData_Para> tmpls = new List<CIRData.CData_Para>();

            // The flow's parameter list is copied twice, once before and once after IsSave is set
            // to true. tmplsold is what gets restored if the server rejects the save, and tmpls is
            // what is sent.
            for (int i = 0; i < vareditor.MDataFlow.DataContainer_FlowPara.List.Count; i++)
            {
                tmplsold.Add(vareditor.MDataFlow.DataContainer_FlowPara.List[i]);
            }

            vareditor.EditVariable.IsSave = true;

            for (int i = 0; i < vareditor.MDataFlow.DataContainer_FlowPara.List.Count; i++)
            {
                tmpls.Add(vareditor.MDataFlow.DataContainer_FlowPara.List[i]);
            }

            //修改流程变量参数
            CIRComm.CommInfo.mSendInfo2730.clear();
            CIRComm.CommInfo.mSendInfo2730.uniqueid = Global.UniqueID;
            CIRComm.CommInfo.mSendInfo2730.svrid = vareditor.MDataFlow.Parent.Parent.CtlNode.CtlID;
            CIRComm.CommInfo.mSendInfo2730.svrname = vareditor.MDataFlow.Parent.Parent.CtlNode.Name;
            CIRComm.CommInfo.mSendInfo2730.appid = vareditor.MDataFlow.Parent.Parent.AppID;
            CIRComm.CommInfo.mSendInfo2730.appname = vareditor.MDataFlow.Parent.Parent.AppName;
            CIRComm.CommInfo.mSendInfo2730.flowid = vareditor.MDataFlow.FlowID;
            CIRComm.CommInfo.mSendInfo2730.flowname = vareditor.MDataFlow.FlowName;
            CIRComm.CommInfo.mSendInfo2730.paralist = tmpls;
            // After Run the reply is read from mRecvInfo2730. Only ERetCode.failed counts as
            // failure; any other code is treated as saved.
            CIRComm.CIRAdapters.MAdapter2730.Run();
            //修改模块失败
            if (CIRComm.CommInfo.mRecvInfo2730.XYM == CIRComm.ERetCode.failed)
            {
                // On failure the live list is rebuilt from tmplsold and IsChanged is set back to
                // true, so the editor stays changed and vareditor_Closing cancels the close.
                vareditor.MDataFlow.DataContainer_FlowPara.List.Clear();
                for (int i = 0; i < tmplsold.Count; i++)
                {
                    vareditor.MDataFlow.DataContainer_FlowPara.List.Add(tmplsold[i]);
                }

                CIRPub.CIRMessageBox.ShowError(
                    string.Format("流程{0}变量保存失败,\r\n\r\n原因:{1}"
                        , vareditor.MDataFlow.FlowName, CIRComm.CommInfo.mRecvInfo2730.retmsg));

                vareditor.EditVariable.IsChanged = true;
                return false;
            }
            // On success only the title and tooltip are refreshed.
            vareditor.SetTitleAndTooltip();
            return true;
        }

        //保存模块设计器信息
        public bool SaveModulDesignerDocument(DocumentContentModulDesigner designer)
        {
            // XMLString is taken from the editor first so IsXMLChanged reflects the latest edit.
            // When nothing changed, the method returns true without contacting the server.
            designer.MDataModul.XMLString = designer.ModulDesigner.XMLEditor.MEditor.Text;
            if (designer.MDataModul.IsXMLChanged)
            {
                CIRComm.CommInfo.mSendInfo2724.clear();
                CIRComm.CommInfo.mSendInfo2724.uniqueid = Global.UniqueID;
                // The server and application fields come from four Parent levels above the module.
                // The flow fields come from two levels above, the same level
                // CloseAllDocumentForOneFlow compares against a flow.
                CIRComm.CommInfo.mSendInfo2724.svrid = designer.MDataModul.Parent.Parent.Parent.Parent.CtlNode.CtlID;
                CIRComm.CommInfo.mSendInfo2724.svrname = designer.MDataModul.Parent.Parent.Parent.Parent.CtlNode.Name;
                CIRComm.CommInfo.mSendInfo2724.appid = designer.MDataModul.Parent.Parent.Parent.Parent.AppID;
                CIRComm.CommInfo.mSendInfo2724.appname = designer.MDataModul.Parent.Parent.Parent.Parent.AppName;
                CIRComm.CommInfo.mSendInfo2724.flowid = designer.MDataModul.Parent.Parent.FlowID;
                CIRComm.CommInfo.mSendInfo2724.flowname = designer.MDataModul.Parent.Parent.FlowName;
                CIRComm.CommInfo.mSendInfo2724.modulname = designer.MDataModul.ModulName;
                CIRComm.CommInfo.mSendInfo2724.xmlinfo = designer.MDataModul.XMLString;
                CIRComm.CIRAdapters.MAdapter2724.Run();
                //修改模块失败
                if (CIRComm.CommInfo.mRecvInfo2724.XYM == CIRComm.ERetCode.failed)
                {
                    CIRPub.CIRMessageBox.ShowError(
                        string.Format("模块{0}保存失败,\r\n\r\n原因:{1}"
                            , designer.MDataModul.ModulName, CIRComm.CommInfo.mRecvInfo2724.retmsg));
                    // On failure IsSave is not set and false is returned, which makes
                    // designer_Closing cancel the close.
                    return false;
                }
                designer.MDataModul.IsSave = true;
                designer.SetTitleAndTooltip();
            }
            return true;
        }

        //显示流程变量设计器
        public void ShowFlowVarialbeDesigner(CIRData.CData_Flow flow)
        {
            // An open variable editor is looked for first; a null flow matches the first one
            // found, and a match is shown in the dock manager and activated. A new editor is
            // created, given the save-prompt handler, added to DocumentHost and activated only
            // when nothing matched and flow is non-null.
            ItemCollection items = Global.MainForm.DocumentHost.Items;

            //直接打开
            foreach (Object obj in items)
            {
                if (obj is DocumentContentEditVariable)
                {
                    DocumentContentEditVariable vareditor = obj as DocumentContentEditVariable;
                    if (flow == null || vareditor.MDataFlow == flow)
                    {
                        vareditor.Show(Global.MainForm.dockManager);
                        vareditor.Activate();
                        return;
                    }
                }
            }

            if (flow != null)
            {
                DocumentContentEditVariable v_vareditor = new DocumentContentEditVariable(flow);
                v_vareditor.Closing += new EventHandler<System.ComponentModel.CancelEventArgs>(vareditor_Closing);
                Global.MainForm.DocumentHost.Items.Add(v_vareditor);
                v_vareditor.Activate();
            }
        }

        //当某个流程删除时，需要删除该流程对应的所有打开的Document
        public void CloseAllDocumentForOneFlow(CIRData.CData_Flow flowobject)
        {
            // Items are copied first, so the loop runs over a fixed list even if closing a
            // document changes DocumentHost.Items.
            ItemCollection items = Global.MainForm.DocumentHost.Items;
            List<Object> tmpls = new List<Object>();
            for (int i = 0; i < items.Count; i++)
            {
                tmpls.Add(items[i]);
            }

            for (int i = 0; i < tmpls.Count; i++)
            {
                if (tmpls[i] is DocumentContentModulDesigner)
                {
                    DocumentContentModulDesigner desig = tmpls[i] as DocumentContentModulDesigner;
                    // A modul belongs to the flow two Parent levels above it. Close still goes
                    // through the Closing handlers, so a Cancel answer to the unsaved prompt keeps
                    // that document open.
                    if (desig.MDataModul.Parent.Parent == flowobject)
                    {
                        desig.Close();
                    }
                }
                else if (tmpls[i] is DocumentContentEditVariable)
                {
                    DocumentContentEditVariable vareditor = tmpls[i] as DocumentContentEditVariable;
                    if (vareditor.MDataFlow == flowobject)
                    {
                        vareditor.Close();
                    }
                }
            }
        }

        /// <summary>
        /// For a variable editor, this hides the node box, property and error panels. For a modul
        /// designer, it sets the node box and property panels to match IsShowView and makes the
        /// designer the active content. Each Show or Hide is guarded by State, so a panel already
        /// in the wanted state is not touched.
        /// </summary>
        private void ControlShowOrHide(AvalonDockContentType type)
        {
            if (type == AvalonDockContentType.DocumentContentEditVariable)
            {
                if (this.mDockableContentNodeBox.State != AvalonDock.DockableContentState.Hidden)
                    this.mDockableContentNodeBox.Hide();
                if (this.mDockableContentProperty.State != AvalonDock.DockableContentState.Hidden)
                    this.mDockableContentProperty.Hide();
                if (this.mDockableContentErrMsg.State != AvalonDock.DockableContentState.Hidden)
                    this.mDockableContentErrMsg.Hide();
            }
            else if (type == AvalonDockContentType.DocumentContentModulDesigner)
            {
                // This case reads ActiveDocument and returns when that is not a modul designer.
                DocumentContentModulDesigner designer = dockingManager.ActiveDocument as DocumentContentModulDesigner;
                if (designer == null)
                    return;
                if (designer.ModulDesigner.IsShowView)
                {
                    if (this.mDockableContentNodeBox.State == AvalonDock.DockableContentState.Hidden)
                        this.mDockableContentNodeBox.Show();
                    if (this.mDockableContentProperty.State == AvalonDock.DockableContentState.Hidden)
                        this.mDockableContentProperty.Show();

                    if (this.dockingManager.ActiveContent != designer)
                    {
                        this.dockingManager.ActiveContent = designer;
                    }
                }
                else
                {
                    if (this.mDockableContentNodeBox.State != AvalonDock.DockableContentState.Hidden)
                        this.mDockableContentNodeBox.Hide();
                    if (this.mDockableContentProperty.State != AvalonDock.DockableContentState.Hidden)
                        this.mDockableContentProperty.Hide();
                    if (this.dockingManager.ActiveContent != designer)
                    {
                        this.dockingManager.ActiveContent = designer;
                    }
                }
            }
        }

        /// <summary>
        /// For a variable editor, the node box is set to its null state and the property panel is
        /// cleared. A modul designer in view mode shows its selected job or nothing; in XML mode
        /// both are blanked. The resource tree puts its SelectData into the property panel.
        /// </summary>
        private void ControlDockContent(AvalonDockContentType type)
        {
            if (type == AvalonDockContentType.DocumentContentEditVariable)
            {
                mDockableContentErrMsg.IsShowNull = false;
                mDockableContentNodeBox.IsShowNull = true;
                mDockableContentSearchResult.IsShowNull = false;
                mDockableContentProperty.SelectedObject = null;
            }
            else if (type == AvalonDockContentType.DocumentContentModulDesigner)
            {
                // This reads ActiveContent without a null check; the active-content handler calls
                // this case only when ActiveContent is a modul designer with a non-null
                // MDataModul.
                DocumentContentModulDesigner designer = dockingManager.ActiveContent as DocumentContentModulDesigner;
                if (designer.ModulDesigner.IsShowView)
                {
                    mDockableContentErrMsg.IsShowNull = false;
                    mDockableContentSearchResult.IsShowNull = false;
                    mDockableContentNodeBox.IsShowNull = false;

                    if (designer.MDataModul.DataContainer_Job.SelectedJob != null)
                        mDockableContentProperty.SelectedObject = designer.MDataModul.DataContainer_Job.SelectedJob;
                    else
                        mDockableContentProperty.SelectedObject = null;
                }
                else
                {
                    mDockableContentErrMsg.IsShowNull = false;
                    mDockableContentSearchResult.IsShowNull = false;
                    mDockableContentNodeBox.IsShowNull = true;
                    mDockableContentProperty.SelectedObject = null;
                }
            }
            else if (type == AvalonDockContentType.DockableContentResourceTree)
            {
                mDockableContentProperty.SelectedObject = mDockableContentResourceTree.SelectData;
            }
        }

        void dockingManager_ActiveContentChanged(object sender, EventArgs e)
        {
            // Only the resource tree, the variable editor and the modul designer change panel
            // state. Activating one of the other dockable panels leaves everything as it is, so
            // clicking into the property panel keeps its selection.
            if (dockingManager.ActiveContent is DockableContentResourceTree)
            {
                ControlDockContent(AvalonDockContentType.DockableContentResourceTree);
            }
            else if (dockingManager.ActiveContent is DockableContentErrMsg)
            {
            }
            else if (dockingManager.ActiveContent is DockableContentNodeBox)
            {
            }
            else if (dockingManager.ActiveContent is DockableContentProperty)
            {
            }
            else if (dockingManager.ActiveContent is DockableContentSearchResult)
            {
            }
            else if (dockingManager.ActiveContent is DocumentContentEditVariable)
            {
                ControlDockContent(AvalonDockContentType.DocumentContentEditVariable);
            }
            else if (dockingManager.ActiveContent is DocumentContentModulDesigner)
            {
                // A designer without a module is skipped before ControlDockContent would
                // dereference it.
                if ((dockingManager.ActiveContent as DocumentContentModulDesigner).MDataModul == null)
                    return;
                ControlDockContent(AvalonDockContentType.DocumentContentModulDesigner);
            }
        }

        void DataContainer_CompileErrInfo_ListAdd(object sender, EventArgs e)
        {
            // The error panel is reopened only when it is hidden and its IsShowForm flag is set;
            // an already visible panel is left alone.
            if (mDockableContentErrMsg.State == AvalonDock.DockableContentState.Hidden && mDockableContentErrMsg.IsShowForm)
            {
                mDockableContentErrMsg.Show();
                mDockableContentErrMsg.IsShowNull = false;
            }
        }

        #region 构造函数
        public AvalonDockCtl(AvalonDock.DockingManager dockingmanager)
        {
            // InitLayOut runs before both subscriptions, so every panel field already exists when
            // either handler fires.
            dockingManager = dockingmanager;
            InitLayOut();
            dockingManager.ActiveContentChanged += new EventHandler(dockingManager_ActiveContentChanged);

            Global.CIRData.DataContainer_CompileErrInfo.ListAdd += new EventHandler(DataContainer_CompileErrInfo_ListAdd);

        }
        #endregion
    }
}
