/*
 * Shows a checkable tree of one server's apps and flows, loaded from the server in the background.
 * Setting SvrNode clears the tree and either reuses a cached server item or starts the
 * BackgroundWorker, which sends request 1201 for that server and returns the reply's flow text.
 * While the request runs, a loading animation replaces the tree as Content. On completion,
 * LoadNodes parses the flows, replaces same-named flows in the global app containers and builds
 * server, app and flow items. The finished server item is cached and is shown only if that server
 * is still current; otherwise loading starts for the new one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using WELVEMEX;
using CIRData;
using CIRPub;
using CIRResources;
using LoadingControl.Control;
using System.ComponentModel;
using CIRComm;

namespace Manager
{
    /// <summary>
    /// 流程结点树
    /// </summary>
    public class OutputTree : UserControl
    {
        /// <summary>
        /// 流程列表
        /// </summary>
        List<CData_Flow> mFlowList = new List<CData_Flow>();

        /// <summary>
        /// 服务器结点设置
        /// </summary>
        public CData_CtlNode SvrNode
        {
            // Write-only. Every assignment reloads, even when the same node is set again.
            set
            {
                mSvrNode = value;

                LoadTree();
            }
        }

        /// <summary>
        /// 树
        /// </summary>
        public CIRTreeView MTree
        {
            get { return mTree; }
            set { mTree = value; }
        }

        /// <summary>
        /// 重新加载服务器结点
        /// </summary>
        public void Refresh(CData_CtlNode ctlNode)
        {
            // Dropping the cached item whose Tag is this node forces the assignment below to fetch
            // fresh data instead of reusing the cache.
            CIRTreeViewItem item = mLocalItems.Find(c => c.Tag == (object)ctlNode);
            if (item != null)
            {
                mLocalItems.Remove(item);
            }
            SvrNode = ctlNode;
        }

        /// <summary>
        /// 给树根设置初始状态
        /// </summary>
        public void SetDefault()
        {
            mTree.RootNode.IsChecked = true;
            mTree.RootNode.IsSelected = true;
            mTree.SetCheckItem(mTree.RootNode);
        }

        private void item_CheckClick(object sender, EventArgs e)
        {
            CIRTreeViewItem item = sender as CIRTreeViewItem;
            if (item == null)
            {
                return;
            }

            item.IsSelected = true;

            mTree.SetCheckItem(item);
        }
   
        /// <summary>
        /// 获取选中的流程结果列表
        /// </summary>
        public List<CData_Flow> SelectedFlowList
        {
            get
            {
                // The same list instance is cleared and refilled on every read, so a list a caller
                // kept from an earlier read changes on the next read.
                mFlowList.Clear();
                mTree.CheckedItemList.Where(c => c.Tag is CData_Flow).ToList()
                    .ForEach(c =>
                    {
                        mFlowList.Add(c.Tag as CData_Flow);
                    });

                return mFlowList;
            }
        }

        private CData_CtlNode mSvrNode = null;

        LoadingAnimation ani;
        CIRTreeView mTree;
        /// <summary>
        /// Server items already built, kept across server switches so returning to a server needs
        /// no new request.
        /// </summary>
        List<CIRTreeViewItem> mLocalItems;  //本地树结点集合

        BackgroundWorker bgWorker;  //后台工作对象
        /// <summary>
        /// Compared with mSvrNode when a load finishes, to tell whether the user switched servers
        /// during the request.
        /// </summary>
        CData_CtlNode mLoadingNode = null;  //后台正在加载的服务器结点

        /// <summary>
        /// 构造函数
        /// </summary>
        public OutputTree()
        {
            mLocalItems = new List<CIRTreeViewItem>();

            mTree = new CIRTreeView();
            mTree.ContextMenu = GetTreeContextMenu();

            ani = new LoadingAnimation() { VerticalAlignment = VerticalAlignment.Center, HorizontalAlignment = 
HorizontalAlignment.Center };

            this.Content = mTree;

            bgWorker = new BackgroundWorker();
            bgWorker.DoWork += new DoWorkEventHandler(bgWorker_DoWork);
            // A BackgroundWorker started from the UI thread raises RunWorkerCompleted on that
            // thread, which lets the completed handler touch the tree and Content.
            bgWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgWorker_RunWorkerCompleted);
        }

        void bgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The tree is put back whatever the outcome, replacing the animation that LoadTree
            // showed.
            this.Content = mTree;

            // Result stays null when the reply code was not success, because DoWork sets it only
            // then. An exception in DoWork arrives as Error.
            if (e.Error != null || e.Result == null)
            {
                CIRMessageBox.ShowError("后台通讯失败,无法加载数据...");
                // Even after a failure, a server selected during the request still gets its own
                // load.
                if (mLoadingNode != mSvrNode) LoadTree();
                return;
            }
            string flowsinfo = e.Result.ToString();
            var item = LoadNodes(flowsinfo);
            if (item != null)
            {
                // Cached even when the server changed meanwhile, so selecting it again later
                // reuses this item.
                mLocalItems.Add(item);
                if (mLoadingNode == mSvrNode) mTree.Items.Add(item);
            }
            else
            {
                CIRMessageBox.ShowError("后台通讯失败,加载数据异常...");
            }
            if (mLoadingNode != mSvrNode) LoadTree();
        }

        void bgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread and fills the shared CommInfo request fields, with flow
            // and app IDs set to zero, before running the adapter.
            CData_CtlNode ctlNode = e.Argument as CData_CtlNode;
            CommInfo.mSendInfo1201.svrid = ctlNode.CtlID;
            CommInfo.mSendInfo1201.flowid = 0;
            CommInfo.mSendInfo1201.appid = 0;
            CommInfo.mSendInfo1201.envflag = EDataEnvFlag.work;  //监控环境


            CIRAdapters.MAdapter1201.Run(false);

            if (CommInfo.mRecvInfo1201.XYM == ERetCode.success)
            {
                e.Result = CommInfo.mRecvInfo1201.flowsinfo;
            }
        }

        private void LoadTree()
        {
            // Cleared first, so a null or non-server node leaves an empty tree.
            mTree.Items.Clear();

            if (mSvrNode == null)
            {
                return;
            }
            if (mSvrNode.CtlNodeType != ECtlNodeType.cntServer)
            {
                return;
            }

            // The cache is searched by trimmed title against the trimmed server name, not by
            // object reference.
            CIRTreeViewItem item = mLocalItems.Find(c => c.Title.Trim() == mSvrNode.Name.Trim());
            if (item != null)
            {
                mTree.Items.Add(item);
                return;
            }

            // If a load is already running, no new request is made, but the animation is still
            // shown; when the running load finishes, the current server is requested.
            if (!bgWorker.IsBusy)
            {
                mLoadingNode = mSvrNode;
                bgWorker.RunWorkerAsync(mSvrNode);
            }
            // Shown in both cases. When a load is already running, its completion handler sees
            // that mLoadingNode differs from mSvrNode and calls LoadTree again.
            this.Content = ani;
        }

        /// <summary>
        /// Uses mLoadingNode rather than mSvrNode, because the reply belongs to the server that was
        /// requested, which may no longer be the selected one.
        /// </summary>
        private CIRTreeViewItem LoadNodes(string flowsinfo)
        {
            //创建树服务器结点
            CIRTreeViewItem treeNode_Svr = new CIRTreeViewItem(SImageManager.ImageManager.CtlNodePicture(ECtlNode.Server).Source, mLoadingNode.Name,true);
            treeNode_Svr.IsExpanded = true;
            treeNode_Svr.Tag = mLoadingNode;
            treeNode_Svr.ToolTip = "服务器结点:" + treeNode_Svr.ToolTip;
            treeNode_Svr.CheckClick += new EventHandler(node_CheckClick);

            // Reads the 1-based index-th tagged segment until base_GetValue returns null. Within
            // each segment, the first inner segment is the flow XML.
            int index = 1;
            while (true)
            {
                var tagInfo = CIRPub.PubBase.base_GetValue(flowsinfo, "0B57E56505C1", index);
                if (tagInfo == null)
                {
                    break;
                }
                var flowInfo = CIRPub.PubBase.base_GetValue(tagInfo, "0B57E56505C2", 1);

                CData_Flow flowobject = Global.CIRData.ParFlowFile.ConvertFromXML(flowInfo);
                if (flowobject == null)
                {
                    // index must advance before continue, or the same segment would be read
                    // forever.
                    index++;
                    continue;
                }

                CData_App app = Global.CIRData.DataContainer_App.GetByName(flowobject.InitAppName);
                if (app == null)
                {
                    // Flows whose initial app is not known locally are skipped entirely, with no
                    // tree item.
                    index++;
                    continue;
                }
                //以服务器端获取的流程信息优先
                var oldItem = Global.CIRData.GetDataObject_Flow(flowobject.InitAppName, flowobject.FlowName);
                if (oldItem != null)
                {
                    // Deleting before Add leaves one entry per app and flow name in the container.
                    app.DataContainer_Flow.Delete(oldItem);
                }
                app.DataContainer_Flow.Add(flowobject);

                //树工程结点
                var treeNodeApp = treeNode_Svr.Items
                    .Cast<CIRTreeViewItem>().ToList()
                    .Find(c => (c.Tag as CData_App).AppName == flowobject.InitAppName);
                // The app item is created by the first flow of that app, and later flows of the
                // same app are added under it. Every child of the server item is an app item, so
                // the Tag cast in the search holds.
                if (treeNodeApp == null)
                {
                    treeNodeApp = new CIRTreeViewItem(SImageManager.ImageManager.CommonICON(ECommonICON.BMResourceNodeApp).Source, flowobject.InitAppName,true);
                    treeNodeApp.Tag = app;
                    treeNodeApp.ToolTip = "工程结点:" + treeNodeApp.ToolTip;
                    treeNodeApp.IsTreeState = true;
                    treeNodeApp.IsExpanded = true;
                    treeNode_Svr.Items.Add(treeNodeApp);

                    treeNodeApp.CheckClick += new EventHandler(node_CheckClick);
                }
                var treeFlowNode = new CIRTreeViewItem(SImageManager.ImageManager.CommonICON(ECommonICON.BMResourceNodeFlow).Source, flowobject.FlowName,true);
                treeFlowNode.ToolTip = "流程结点:" + treeFlowNode.ToolTip;
                // The flow object in Tag is what SelectedFlowList collects from checked items.
                treeFlowNode.Tag = flowobject;
                treeNodeApp.Items.Add(treeFlowNode);

                treeFlowNode.CheckClick += new EventHandler(node_CheckClick);

                index++;
            }
            return treeNode_Svr;
        }

        private void node_CheckClick(object sender, EventArgs e)
        {
            CIRTreeViewItem item = sender as CIRTreeViewItem;
            if (item == null)
            {
                return;
            }

            item.IsSelected = true;

            mTree.SetCheckItem(item);
        }
     
        /// <summary>
        /// The expand-all and collapse-all entries work by selecting the root and then acting on
        /// the selected subtree, so they also move the selection to the root.
        /// </summary>
        private CIRContextMenu GetTreeContextMenu()
        {
            //树控件右键菜单
            CIRContextMenu menu = new CIRContextMenu();

            CIRMenuItem expenditem = new CIRMenuItem("展开选中节点", null, ECommonICON.BMResourceExpand);
            menu.Items.Add(expenditem);
            expenditem.Click += (sender, e) =>
            {
                mTree.ExpandSelectedItemSubtree();
            };

            CIRMenuItem collpsitem = new CIRMenuItem("收缩选中节点", null, ECommonICON.BMResourceCollapse);
            menu.Items.Add(collpsitem);
            collpsitem.Click += (sender, e) =>
            {
                mTree.CollapseSelectedItemSubtree();
            };

            menu.Items.Add(new CIRMenuSplider());

            //全屏展开
            CIRMenuItem expentallitem = new CIRMenuItem("展开所有节点", null, ECommonICON.ToBig);
            menu.Items.Add(expentallitem);
            expentallitem.Click += (sender, e) =>
            {
                mTree.RootNode.IsSelected = true;
                mTree.ExpandSelectedItemSubtree();
            };

            //全屏收缩
            CIRMenuItem collpsallitem = new CIRMenuItem("收缩所有节点", null, ECommonICON.ToBig);
            menu.Items.Add(collpsallitem);
            collpsallitem.Click += (sender, e) =>
            {
                mTree.RootNode.IsSelected = true;
                mTree.CollapseSelectedItemSubtree();
            };

            return menu;
        }
    }
}
