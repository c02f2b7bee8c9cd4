/*
 * Draws the control-node graph on a canvas inside a scroll viewer and lets the user start or stop
 * the selected node. Draw turns each node's layout position into canvas coordinates, clears the
 * canvas, then adds one relation-line element followed by one button per node. It then scrolls the
 * drawing's middle into view and selects the first node. Node states come from the shared 8010
 * status reply, which is fetched only when its list is empty. Start and stop go through the shared
 * 8002 request and reply. mList is the global node container's own list, so positions and states
 * written here are seen by any code holding that list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using CIRData;
using WELVEMEX;
using CIRPub;
using System.Windows.Media.Animation;
using CIRComm;
using static CIRData.CIRCompile;
using static Manager.Global;
using System.Windows.Threading;
using static Manager.Commands;
using CIRResources;

namespace Manager
{
    /// <summary>
    /// UserControlNodeRelation.xaml 的交互逻辑
    /// </summary>
    public partial class UserControlNodeRelation : UserControl
    {
        /// <summary>
        /// 水平偏移量
        /// </summary>
        public int HorizontalOffset { get; set; }

        /// <summary>
        /// 垂直偏移量
        /// </summary>
        public int VerticalOffset { get; set; }

        /// <summary>
        /// 水平间距
        /// </summary>
        public int HorizontalSpace { get; set; }

        /// <summary>
        /// 垂直间距
        /// </summary>
        public int VerticalSpace { get; set; }

        /// <summary>
        /// 控制节点大小
        /// </summary>
        public int NodeSize { get; set; }

        /// <summary>
        /// Width of each node button, also used to space columns and to place the relation line.
        /// </summary>
        public int NodeWidth { get; set; }

        public int NodeHeight { get; set; }

        /// <summary>
        /// Global node container, taken once in the constructor.
        /// </summary>
        CDataContainer_CtlNode mCtlNodeContainer;

        /// <summary>
        /// Same list object as mCtlNodeContainer.List, not a copy, so writes to Pos, DrawPos and
        /// State change the shared data.
        /// </summary>
        private List<CData_CtlNode> mList;

        /// <summary>
        /// Button that StartNode and StopNode act on. After a redraw it can still point at a button
        /// that is no longer on the canvas, until SetSelectCtlNode replaces it.
        /// </summary>
        private AppCtlNodeButton mCurrAppCtlNodeButton;

        /// <summary>
        /// 设置当前选中的节点
        /// </summary>
        /// <param name="node"></param>
        void SetSelectCtlNode(AppCtlNodeButton node)
        {
            // IndexOf returns -1 for null or for a button removed by ClearCanvs, so a stale
            // selection is dropped without being touched.
            if (this.mCanvas.Children.IndexOf(mCurrAppCtlNodeButton) >= 0)
            {
                mCurrAppCtlNodeButton.IsSelect = false;
            }

            if (this.mCanvas.Children.IndexOf(node) >= 0)
            {
                mCurrAppCtlNodeButton = node;
            }
            else if (this.mCanvas.Children.Count > 1 && this.mCanvas.Children[1] is AppCtlNodeButton)
            {
                mCurrAppCtlNodeButton = (AppCtlNodeButton)this.mCanvas.Children[1];
            }
            else
            {
                mCurrAppCtlNodeButton = null;
            }

            if (mCurrAppCtlNodeButton != null)
            {
                mCurrAppCtlNodeButton.IsSelect = true;
            }
        }

        void DrawAllCtlNode()
        {
            // The status request runs only when no list is cached. Later draws reuse the cached
            // states, including those edited by StartNode and StopNode in simulate mode.
            if (CommInfo.mRecvInfo8010.InfoList == null || CommInfo.mRecvInfo8010.InfoList.Count == 0)//已经发送过指令了，不需要重复发送。
            {
                CommInfo.mRecvInfo8010.clear();
                CommInfo.mSendInfo8010.currentsvrid = 0;
                CommInfo.mSendInfo8010.svrid = 0;
                CMACtlInfoCommand.Run();
                if (CommInfo.mRecvInfo8010.XYM != ERetCode.success)
                {
                    CIRMessageBox.ShowAlert("获取节点状态信息失败,请检查网络!");
                    // Returning here leaves the canvas with only the relation line and no node
                    // buttons.
                    return;
                }
            }

            for (int i = 0; i < mList.Count; i++)
            {
                AppCtlNodeButton ctlnode = new AppCtlNodeButton(mList[i]);
                ctlnode.Width = NodeWidth;
                ctlnode.Height = NodeHeight;
                // DrawPos.x becomes Canvas.Top and DrawPos.y becomes Canvas.Left, so the x axis of
                // the layout runs down the canvas.
                ctlnode.SetValue(Canvas.TopProperty, (double)mList[i].DrawPos.y);
                ctlnode.SetValue(Canvas.LeftProperty, (double)mList[i].DrawPos.x);

                // SingleOrDefault gives null when the reply has no entry for this id, so the node
                // keeps its current state; two entries with the same id make it throw.
                RecvInfo8010.C8010 ctl = CommInfo.mRecvInfo8010.InfoList.SingleOrDefault(s => s.id == ctlnode.CtlNode.CtlID);
                if (ctl != null && ctlnode.CtlNode.CtlNodeType != ECtlNodeType.cntEM)
                {
                    // A reported state of 5 is shown as running, and every other value as not
                    // running. The same value is written to the canvas button's node and to mList
                    // so the two stay in step.
                    if (ctl.state == 5)
                    {
                        ctlnode.CtlNode.State = ECtlNodeState.cnsRun;
                        mList[i].State = ECtlNodeState.cnsRun;
                    }
                    else
                    {
                        ctlnode.CtlNode.State = ECtlNodeState.cnsNotInit;
                        mList[i].State = ECtlNodeState.cnsNotInit;
                    }
                }

                // EM nodes are always drawn as running, whatever status was reported for them.
                if (ctlnode.CtlNode.CtlNodeType == ECtlNodeType.cntEM)
                {
                    ctlnode.CtlNode.State = ECtlNodeState.cnsRun;
                    mList[i].State = ECtlNodeState.cnsRun;
                }

                ctlnode.SetCltNodeState();
                // The handler is detached again in ClearCanvs, so redraws don't leave old buttons
                // subscribed.
                ctlnode.Click += ctlnode_Click;
                this.mCanvas.Children.Add(ctlnode);
            }
        }

        void ctlnode_Click(object sender, EventArgs e)
        {
            SetSelectCtlNode(sender as AppCtlNodeButton);
        }

        /// <summary>
        /// 绘制所有关系线
        /// </summary>
        void DrawAllRelationLine()
        {
            //绘制平滑的整条关系线
            CDrawAllLine lineElement = new CDrawAllLine(mList, NodeWidth, NodeHeight);
            // With the defaults this places the line at top 120 + 60 + 1 = 181 and left 120 + 80 /
            // 2 - 2 = 158, just under the first row of nodes and near the middle of a node's
            // width.
            lineElement.SetValue(Canvas.TopProperty, (double)(HorizontalOffset + NodeHeight + 1));
            lineElement.SetValue(Canvas.LeftProperty, (double)(VerticalOffset + NodeWidth / 2 - 2));

            this.mCanvas.Children.Add(lineElement);
        }

        /// <summary>
        /// 计算绘制位置
        /// </summary>
        void CalcDrawNodePos()
        {
            if (mList.Count <= 0) return;

            //水平计算
            //第一步：坐标转换
            for (int i = 0; i < mList.Count; i++)
            {
                CPoint temppos;
                // Swaps x and y in place. Draw runs CalcCtlNodePos just before this, so the swap
                // applies to freshly computed layout positions.
                temppos.x = mList[i].Pos.y;
                temppos.y = mList[i].Pos.x;
                mList[i].Pos = temppos;
            }

            //第二步：计算xy水平偏移之后的位置
            int maxx = mList[0].Pos.x;
            // The minimums shift the layout so its smallest coordinate sits at the offset.
            int maxy = mList[0].Pos.y;
            int minx = mList[0].Pos.x;
            int miny = mList[0].Pos.y;
            for (int i = 1; i < mList.Count; i++)
            {
                if (mList[i].Pos.x > maxx)
                {
                    maxx = mList[i].Pos.x;
                }

                if (mList[i].Pos.x < minx)
                {
                    minx = mList[i].Pos.x;
                }

                if (mList[i].Pos.y > maxy)
                {
                    maxy = mList[i].Pos.y;
                }

                if (mList[i].Pos.y < miny)
                {
                    miny = mList[i].Pos.y;
                }
            }

            for (int i = 0; i < mList.Count; i++)
            {
                CPoint temppoint;
                // Rows are half of (space + height) apart, with integer division. Example: Pos.x
                // 3, minx 1 gives (3 - 1) * (30 + 60) / 2 + 120 = 210.
                temppoint.x = (mList[i].Pos.x - minx) * (HorizontalSpace + NodeHeight) / 2 + HorizontalOffset;
                // Columns are a full (space + width) apart. Example: Pos.y 2, miny 0 gives 2 * (15
                // + 80) + 120 = 310.
                temppoint.y = (mList[i].Pos.y - miny) * (VerticalSpace + NodeWidth) + VerticalOffset;
                mList[i].DrawPos = temppoint;
            }
        }

        /// <summary>
        /// 清除Canvas内容
        /// </summary>
        void ClearCanvs()
        {
            // Handlers are removed before Clear so the removed buttons no longer call
            // ctlnode_Click.
            for (int i = 0; i < this.mCanvas.Children.Count; i++)
            {
                AppCtlNodeButton tempbtn = this.mCanvas.Children[i] as AppCtlNodeButton;
                if (tempbtn != null)
                {
                    tempbtn.Click -= ctlnode_Click;
                }
            }

            this.mCanvas.Children.Clear();
        }

        CPoint CalcPictureCenter()
        {
            CPoint temppoint= new CPoint();
            // Sorts by x to read the smallest and largest x from the ends. An empty list returns
            // (0, 0).
            List<CData_CtlNode> list = mList.OrderBy(s => s.DrawPos.x).ToList();
            if (list.Count <= 0) return temppoint;
            int minx = list[0].DrawPos.x;
            int maxx = list[list.Count - 1].DrawPos.x;

            list = mList.OrderBy(s => s.DrawPos.y).ToList();
            int miny = list[0].DrawPos.y;
            int maxy = list[list.Count-1].DrawPos.y;

            // Midpoint of each range. Example: x from 120 to 300 gives 120 + 180 / 2 = 210.
            temppoint.x = minx + (maxx - minx) / 2;
            temppoint.y = miny + (maxy - miny) / 2;
            return temppoint;
        }

        void ScrollPiontToFormCenter(CPoint point)
        {
            // Subtracts half the viewport so that the given point ends up in the middle of the
            // visible area rather than at its top-left corner.
            double ElementWidth = point.x - this.mScrollViewer.ViewportWidth / 2;
            double ElementHeight = point.y - this.mScrollViewer.ViewportHeight / 2;
            this.mScrollViewer.ScrollToHorizontalOffset(ElementWidth);
            this.mScrollViewer.ScrollToVerticalOffset(ElementHeight);
        }

        /// <summary>
        /// 将绘制的中点滚动到画布中心
        /// </summary>
        public void SetPictureCenter()
        {
            // Uses the DrawPos values, so it is only meaningful after CalcDrawNodePos has run.
            CPoint temppoint = CalcPictureCenter();
            ScrollPiontToFormCenter(temppoint);
        }

        /// <summary>
        /// 开始绘制画布
        /// </summary>
        public void Draw()
        {
            // An empty list returns before ClearCanvs, so whatever was drawn before stays on
            // screen.
            if (mList.Count <= 0)
            {
                return;
            }

            //计算每个节点的位置
            MCIRMCalcPos.CalcCtlNodePos(mList);

            //计算绘制位置
            CalcDrawNodePos();

            //清空所有画图
            ClearCanvs();

            //绘制原有画图
            DrawAllRelationLine();

            //绘制控制节点
            DrawAllCtlNode();

            //将图像中心置于画布中心
            SetPictureCenter();

            // Runs last because the selection fallback relies on the line and the buttons already
            // being on the canvas.
            SetSelectCtlNode(null);
        }

        void UserControlNodeRelation_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire again whenever the control is re-added to the visual tree, so this
            // command can run more than once.
            CMADrawCtlNodeCommand.Run();
        }

        void StartNode()
        {
            // The EM check runs before the command, so no request is sent for EM nodes. A button
            // must be selected here, or this line throws.
            if (mCurrAppCtlNodeButton.CtlNode.CtlNodeType == ECtlNodeType.cntEM)
            {
                CIRMessageBox.ShowInfo("EM节点不能被操作!");
                return;
            }
            // StopNode sends the same request with flag 2; only the flag differs.
            CommInfo.mSendInfo8002.ctlnodeid = mCurrAppCtlNodeButton.CtlNode.CtlID;
            CommInfo.mSendInfo8002.flag = 1;
            CMACtlNodeStatusCommand.Run();

            // XYM reports whether the request itself succeeded, and state reports the node
            // operation's result. A non-zero state shows the reply's info and leaves the node
            // unchanged.
            if (CommInfo.mRecvInfo8002.XYM == ERetCode.success)
            {
                if (CommInfo.mRecvInfo8002.state != 0)
                {
                    CIRMessageBox.ShowInfo(CommInfo.mRecvInfo8002.info);
                    return;
                }

                // Start success is recorded as running, and stop success (below) as not
                // running. Changing either one also changes what the icon shows.
                mCurrAppCtlNodeButton.CtlNode.State = ECtlNodeState.cnsRun;
                mCurrAppCtlNodeButton.SetCltNodeState();

                RecvInfo8010.C8010 ctl = CommInfo.mRecvInfo8010.InfoList.SingleOrDefault(s => s.id == mCurrAppCtlNodeButton.CtlNode.CtlID);
                // In simulate mode the cached status list is edited by hand, because no live
                // refresh happens. A node added after the list was fetched has no entry; it keeps
                // the state set on its node above.
                if (Global.LoginType == ELoginType.Local && ctl != null)
                {
                    // DrawAllCtlNode reads state 5 as running, so a later redraw from the cached
                    // list still shows this node as started.
                    ctl.state = 5;
                }

                CIRMessageBox.ShowInfo("节点" + mCurrAppCtlNodeButton.CtlNode.Name + "启动成功");
            }
            else
            {
                CIRMessageBox.ShowInfo(CommInfo.mRecvInfo8002.retmsg);
            }
        }

        void StopNode()
        {
            if (mCurrAppCtlNodeButton.CtlNode.CtlNodeType == ECtlNodeType.cntEM)
            {
                CIRMessageBox.ShowInfo("EM节点不能被操作!");
                return;
            }
            // Same request fields as StartNode, with flag 2.
            CommInfo.mSendInfo8002.ctlnodeid = mCurrAppCtlNodeButton.CtlNode.CtlID;
            CommInfo.mSendInfo8002.flag = 2;
            CMACtlNodeStatusCommand.Run();

            if (CommInfo.mRecvInfo8002.XYM == ERetCode.success)
            {
                if (CommInfo.mRecvInfo8002.state != 0)
                {
                    CIRMessageBox.ShowInfo(CommInfo.mRecvInfo8002.info);
                    return;
                }

                // State and icon change only when both the request and the operation report
                // success.
                mCurrAppCtlNodeButton.CtlNode.State = ECtlNodeState.cnsNotInit;
                mCurrAppCtlNodeButton.SetCltNodeState();

                RecvInfo8010.C8010 ctl = CommInfo.mRecvInfo8010.InfoList.SingleOrDefault(s => s.id == mCurrAppCtlNodeButton.CtlNode.CtlID);
                if (Global.LoginType == ELoginType.Local && ctl != null)
                {
                    // Any value other than 5 is read as not running by DrawAllCtlNode, so a redraw
                    // keeps this node shown as stopped.
                    ctl.state = 2;
                }

                CIRMessageBox.ShowInfo("节点" + mCurrAppCtlNodeButton.CtlNode.Name + "停止成功");
            }
            else
            {
                CIRMessageBox.ShowInfo(CommInfo.mRecvInfo8002.retmsg);
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            CIRButton btn = sender as CIRButton;
            // The button's Tag picks the action. Any other tag value does nothing.
            switch (btn.Tag.ToString())
            {
                case "start":
                        StartNode();
                    break;
                case "stop":
                        StopNode();
                    break;
            }
        }

        public UserControlNodeRelation()
        {
            InitializeComponent();
            // Reads Global.CIRData, so that must be set up before this control is created.
            mCtlNodeContainer = Global.CIRData.DataContainer_CtlNode;
            mList = mCtlNodeContainer.List;

            // Default layout in canvas units. Changing them moves both the node positions and the
            // relation line, since both are computed from these values.
            HorizontalOffset = 120;
            VerticalOffset = 120;
            NodeWidth = 80;
            NodeHeight = 60;
            HorizontalSpace = 30;
            VerticalSpace = 15;

            start.MECommonICON = ECommonICON.BMServerStart;
            stop.MECommonICON = ECommonICON.BMServerStop;

            // Registers this instance globally. A later instance replaces it.
            Global.MNodeRelation = this;

            this.Loaded += new RoutedEventHandler(UserControlNodeRelation_Loaded);
        }

        /// <summary>
        /// 画面滚动处理
        /// 勿删
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Both offsets are truncated to whole units before being set back.
            int tempverticalLocation = (int)mScrollViewer.VerticalOffset;
            int temphorizontalLocation = (int)mScrollViewer.HorizontalOffset;

            // The horizontal offset gets a small fixed fraction on top of the truncated value,
            // while the vertical offset is set back as the whole number.
            mScrollViewer.ScrollToHorizontalOffset((double)temphorizontalLocation + 0.309921722113507);//故意画蛇添足，解决无法触发MouseMove问题
            mScrollViewer.ScrollToVerticalOffset((double)tempverticalLocation);
        }
    }
}
