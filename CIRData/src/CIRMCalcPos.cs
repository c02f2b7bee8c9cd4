/*
 * Lays out a dependency graph as columns of rows and writes the resulting coordinates back to jobs
 * or control nodes. Each input entry carries an id and a comma-terminated list of the ids it
 * depends on. ctl_AnlyNodeToColRow places an entry in a column once every dependency sits in the
 * previous column, and carries unconsumed previous-column ids forward as hidden copies so later
 * entries can still find them. ctl_CalcPos then goes through the columns in order, centring each
 * run of rows that shares a dependency string on its parent rows, pushing rows down where runs
 * would overlap, and re-centring earlier columns after any push. Both public entry points clear
 * the shared lists, fill CurrPosCalcNodeList, run the layout, and copy visible positions out
 * before clearing DrawDubList again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CIRPub;

namespace CIRData
{
    public class CIRMCalcPos
    {
        /// <summary>
        /// Flat input list for one layout run. A dbz value of 2 marks an entry already placed in a
        /// column, so each entry lands in at most one column.
        /// </summary>
        List<CDrawNodeInfo> CurrPosCalcNodeList = new List<CDrawNodeInfo>();
        /// <summary>
        /// Columns in order, each a linked list of rows. A row's x is its column index and y its
        /// vertical position, with rows in a block spaced 2 apart. Rows with vbz 0 are hidden
        /// pass-through copies.
        /// </summary>
        Dublist<Dublist<CDrawNodeInfo>> DrawDubList = new Dublist<Dublist<CDrawNodeInfo>>();
        /// <summary>
        /// Anchors the layout by giving the first row of the first column y = 0. Returns 1 when
        /// there is no column or the first column is empty, which makes ctl_CalcPos stop.
        /// </summary>
        private int ctl_CalcPos_Init()
        {
            DubListNode<Dublist<CDrawNodeInfo>> pstColNode = this.DrawDubList.head;
            if (pstColNode == null)
                return 1;
            Dublist<CDrawNodeInfo> dbCol = pstColNode.data;
            DubListNode<CDrawNodeInfo> pRowNode = dbCol.head;
            if (pRowNode == null)
                return 1;
            CDrawNodeInfo log = pRowNode.data;
            log.y = 0;
            return 0;
        }
        /// <summary>
        /// Adds n to y of the given row and of every row after it in the same column, so the rest
        /// of the column keeps its relative spacing; a null start changes nothing.
        /// </summary>
        private void ctl_MoveDown(DubListNode<CDrawNodeInfo> pDrawListNode, int n)
        {
            DubListNode<CDrawNodeInfo> pNextNode = pDrawListNode;
            while (pNextNode != null)
            {
                CDrawNodeInfo log = pNextNode.data;
                log.y = log.y + n;
                pNextNode = pNextNode.next;
            }
        }
        /// <summary>
        /// Shifts rows of the earlier column so each of its blocks is centred on the matching block
        /// of the later column, one block pair per recursive call. The later block is the run of
        /// rows from pCurrColBeginNode sharing its dependency string. The earlier block runs from
        /// pPrevColBeginNode to the row whose jobid is the last id in that string. Blocks in both
        /// columns are expected in the same order, and recursion stops when the later column runs
        /// out.
        /// </summary>
        private int ctl_MoveOneBlock(DubListNode<CDrawNodeInfo> pPrevColBeginNode, DubListNode<CDrawNodeInfo> pCurrColBeginNode)
        {
            CDrawNodeInfo Mlog = pCurrColBeginNode.data;
            string depend_node_str = Mlog.leangx;
            // The count is used as the index of the last id, so minnodeid holds the last
            // dependency id despite its name.
            int depend_node_num = CIRPub.PubBase.base_CountOfStr(depend_node_str, ",");
            int minnodeid = int.Parse(CIRPub.PubBase.base_GetValue(depend_node_str, ',', depend_node_num));
            DubListNode<CDrawNodeInfo> pEndRowNode = pCurrColBeginNode;
            DubListNode<CDrawNodeInfo> pNextNode = null;
            // Extends the later block over the following rows whose dependency string is
            // identical, stopping at the first different row or at the column end.
            for (pNextNode = pCurrColBeginNode.next; ; pNextNode = pNextNode.next)
            {
                if (pNextNode == null)
                    break;
                Mlog = pNextNode.data;
                if (Mlog.leangx != depend_node_str)
                    break;
                pEndRowNode = pNextNode;
            }
            Mlog = pCurrColBeginNode.data;
            CDrawNodeInfo log = pEndRowNode.data;
            // Block height is the y span plus 2, i.e. 2 per row: rows at 10, 12, 14 give 14 - 10 +
            // 2 = 6.
            int trgblocklen = log.y - Mlog.y + 2;
            int trgbegin = Mlog.y;

            // The search starts after pPrevColBeginNode, so when that row itself carries minnodeid
            // the earlier block is just that one row.
            DubListNode<CDrawNodeInfo> pGLEndRowNode = pPrevColBeginNode;
            for (pNextNode = pPrevColBeginNode.next; pNextNode != null; pNextNode = pNextNode.next)
            {
                Mlog = pNextNode.data;
                if (Mlog.jobid == minnodeid)
                {
                    pGLEndRowNode = pNextNode;
                    break;
                }
            }

            Mlog = pPrevColBeginNode.data;
            log = pGLEndRowNode.data;
            int glblocklen = log.y - Mlog.y + 2;
            int glbegin = Mlog.y;

            // Offset that aligns the two centres. Later rows at 10, 12, 14 (length 6, begin 10)
            // and earlier rows at 2, 4 (length 4, begin 2) give (6 - 4) / 2 + 10 - 2 = 9, moving
            // the earlier rows to 11 and 13, centred on 12.
            int movelen = (trgblocklen - glblocklen) / 2 + trgbegin - glbegin;
            pNextNode = pPrevColBeginNode;
            // Every earlier-column row from the block start through the minnodeid row moves by the
            // same offset; rows after it are handled by the next recursive call.
            while (true)
            {
                Mlog = pNextNode.data;
                Mlog.y = Mlog.y + movelen;
                if (Mlog.jobid == minnodeid)
                    break;
                pNextNode = pNextNode.next;
            }

            if (pEndRowNode.next == null)
                return 0;

            // The next pair starts right after each block, so the n-th run of the later column is
            // matched with the n-th run of the earlier column.
            return ctl_MoveOneBlock(pGLEndRowNode.next, pEndRowNode.next);
        }
        /// <summary>
        /// Walks back from pstColNode to the first column, re-centring each column's blocks on the
        /// column after it. ctl_GenNewPos calls this after pushing rows down, so the columns
        /// already laid out follow the change. Returns 0 once the first column is reached.
        /// </summary>
        private int ctl_MoveAllFromPrevCol(DubListNode<Dublist<CDrawNodeInfo>> pstColNode)
        {
            DubListNode<Dublist<CDrawNodeInfo>> pstColPrevNode = pstColNode.prev;
            if (pstColPrevNode == null)
                return 0;
            Dublist<CDrawNodeInfo> currcol = pstColNode.data;
            Dublist<CDrawNodeInfo> prevcol = pstColPrevNode.data;
            ctl_MoveOneBlock(prevcol.head, currcol.head);
            return ctl_MoveAllFromPrevCol(pstColPrevNode);
        }
        /// <summary>
        /// Places one block of the current column centred on its parent block in the previous
        /// column, then resolves overlaps. Example: parent rows at 4 and 6 give length 4. A
        /// three-row block (xdkd 6) gives currlen_diff (6 - 4) / 2 = 1, so the block starts at 3
        /// and its rows get 3, 5 and 7.
        /// </summary>
        private int ctl_GenNewPos(DubListNode<Dublist<CDrawNodeInfo>> pstPrecColNode, CNodeBlockInfo pCurrBlock, CNodeBlockInfo pGLBlock)
        {
            int glpos = pGLBlock.pBeginNode.data.y;
            int glpos_end = pGLBlock.pEndNode.data.y;
            int glblocknodelen = glpos_end - glpos + 2;
            int currlen_diff = (pCurrBlock.xdkd - glblocknodelen) / 2;
            int currpos = glpos - currlen_diff;
            // This is the y of the block's last row, since each row takes 2 and the first row sits
            // at currpos.
            int currpos_end = currpos + pCurrBlock.xdkd - 2;
            int bmovedown = 0;
            // The block would touch or overlap the block placed just above it in this column
            // (prevpos). The parent block and every row after it in the previous column therefore
            // move down by the gap plus 2, and the centred position moves with them.
            if (currpos <= pCurrBlock.prevpos)
            {
                int nMov = pCurrBlock.prevpos - currpos + 2;
                currpos = currpos + nMov;
                currpos_end = currpos_end + nMov;
                glpos = glpos + nMov;
                glpos_end = glpos_end + nMov;
                pGLBlock.nextpos = pGLBlock.nextpos + nMov;
                ctl_MoveDown(pGLBlock.pBeginNode, nMov);
                bmovedown = 1;
            }
            // The previous column's row after the parent block must sit below this block's last
            // row. Otherwise that row and everything after it is pushed so it lands at currpos_end
            // + 2.
            if (pGLBlock.nextpos <= currpos_end)
            {
                int nMov = currpos_end - pGLBlock.nextpos + 2;
                ctl_MoveDown(pGLBlock.pEndNode.next, nMov);
                pCurrBlock.nextpos = currpos_end + 2;
                bmovedown = 1;
            }
            else
            {
                pCurrBlock.nextpos = pGLBlock.nextpos;
            }
            // Assigns y values 2 apart from the first row, stopping at the row whose jobid matches
            // the block's end row.
            DubListNode<CDrawNodeInfo> rowPtr = pCurrBlock.pBeginNode;
            CDrawNodeInfo endRowLog = pCurrBlock.pEndNode.data;
            while (rowPtr != null)
            {
                CDrawNodeInfo log = rowPtr.data;
                log.y = currpos;
                currpos = currpos + 2;
                if (log.jobid == endRowLog.jobid)
                    break;
                rowPtr = rowPtr.next;
            }
            // A push changed the previous column, so the earlier columns are re-aligned to it.
            if (bmovedown == 1)
            {
                ctl_MoveAllFromPrevCol(pstPrecColNode);
            }
            return 0;
        }
        /// <summary>
        /// Fills both block descriptors for pCurrNode. The current block is the first run of rows
        /// in the column whose dependency string equals pCurrNode's; its xdkd grows by 2 per row,
        /// and its prevpos stores the bound passed in. The parent block spans the previous-column
        /// rows from the first listed dependency id to the last. Its prevpos and nextpos take the y
        /// of the rows just outside it, or -100000 and 100000 when there is no such row. Returns 1
        /// only for a null pCurrNode, and expects pCurrColNode to have a previous column.
        /// </summary>
        private int ctl_GetCurrAndGl_Block(int lCurrNodePrevPos, DubListNode<Dublist<CDrawNodeInfo>> pCurrColNode, DubListNode<CDrawNodeInfo> pCurrNode, CNodeBlockInfo pCurrBlock, CNodeBlockInfo pGLBlock)
        {
            if (pCurrNode == null)
                return 1;
            string nodedepend = pCurrNode.data.leangx;
            DubListNode<CDrawNodeInfo> currRowNode = pCurrColNode.data.head;
            int beginflg = 0;
            pCurrBlock.xdkd = 0;
            while (currRowNode != null)
            {
                CDrawNodeInfo log = currRowNode.data;
                // Scanning starts at the column head, so the run found is the first one with this
                // dependency string, which may begin before pCurrNode.
                if ((log.leangx == nodedepend) && (beginflg == 0))
                {
                    beginflg = 1;
                    pCurrBlock.pBeginNode = currRowNode;
                    pCurrBlock.pEndNode = currRowNode;
                    pCurrBlock.xdkd = pCurrBlock.xdkd + 2;
                }
                else if ((log.leangx == nodedepend) && (beginflg == 1))
                {
                    pCurrBlock.pEndNode = currRowNode;
                    pCurrBlock.xdkd = pCurrBlock.xdkd + 2;
                }
                else if ((log.leangx != nodedepend) && (beginflg == 1))
                {
                    break;
                }
                currRowNode = currRowNode.next;
            }
            pCurrBlock.prevpos = lCurrNodePrevPos;
            DubListNode<Dublist<CDrawNodeInfo>> prevcolNode = pCurrColNode.prev;
            Dublist<CDrawNodeInfo> prevcol = prevcolNode.data;
            int depend_node_num = CIRPub.PubBase.base_CountOfStr(nodedepend, ",");
            // Index 1 selects the first id and the comma count selects the last, so the parent
            // block is bounded by the first and last dependency rows.
            int minnodeid = int.Parse(CIRPub.PubBase.base_GetValue(nodedepend, ',', 1));
            int maxnodeid = int.Parse(CIRPub.PubBase.base_GetValue(nodedepend, ',', depend_node_num));
            currRowNode = prevcol.head;
            beginflg = 0;
            pGLBlock.xdkd = 0;
            while (currRowNode != null)
            {
                CDrawNodeInfo log = currRowNode.data;
                // xdkd counts every row from the first dependency row through the last one,
                // including rows in between that are not dependencies.
                if (log.jobid == minnodeid)
                {
                    beginflg = 1;
                    pGLBlock.xdkd = pGLBlock.xdkd + 2;
                    pGLBlock.pBeginNode = currRowNode;
                }
                else if (beginflg == 1)
                {
                    pGLBlock.xdkd = pGLBlock.xdkd + 2;
                }
                if (log.jobid == maxnodeid)
                {
                    pGLBlock.pEndNode = currRowNode;
                    break;
                }
                currRowNode = currRowNode.next;
            }
            DubListNode<CDrawNodeInfo> tempnode;
            tempnode = pGLBlock.pBeginNode.prev;
            // The sentinels act as no-limit bounds in the comparisons made by ctl_GenNewPos.
            if (tempnode == null)
            {
                pGLBlock.prevpos = -100000;
            }
            else
            {
                pGLBlock.prevpos = tempnode.data.y;
            }
            tempnode = pGLBlock.pEndNode.next;
            if (tempnode == null)
            {
                pGLBlock.nextpos = 100000;
            }
            else
            {
                pGLBlock.nextpos = tempnode.data.y;
            }

            return 0;
        }
        /// <summary>
        /// Lays out the columns block by block through recursion. Each call places the block
        /// holding pBeginNode, then continues with the next row in the same column or, after the
        /// column's last row, with the head of the next column. lCurrNodePrevPos is the y the
        /// block's first row must exceed; -100000 at a column start means no limit. Recursion depth
        /// grows with the total number of blocks.
        /// </summary>
        private int ctl_Calc_NewCol(int lCurrNodePrevPos, DubListNode<Dublist<CDrawNodeInfo>> pCurrColNode, DubListNode<CDrawNodeInfo> pBeginNode)
        {
            CNodeBlockInfo pGLBlock = new CNodeBlockInfo();
            CNodeBlockInfo pCurrBlock = new CNodeBlockInfo();
            if (pCurrColNode == null)
                return 0;
            ctl_GetCurrAndGl_Block(lCurrNodePrevPos, pCurrColNode, pBeginNode, pCurrBlock, pGLBlock);
            ctl_GenNewPos(pCurrColNode.prev, pCurrBlock, pGLBlock);
            int currprenextpos;
            // The next block must start after the larger end y of this block and its parent block,
            // so that value becomes its lower bound.
            if (pCurrBlock.pEndNode.data.y < pGLBlock.pEndNode.data.y)
                currprenextpos = pGLBlock.pEndNode.data.y;
            else
                currprenextpos = pCurrBlock.pEndNode.data.y;
            if (pCurrBlock.pEndNode.next != null)
            {
                ctl_Calc_NewCol(currprenextpos, pCurrColNode, pCurrBlock.pEndNode.next);
            }
            else
            {
                if (pCurrColNode.next == null)
                    return 0;
                ctl_Calc_NewCol(-100000, pCurrColNode.next, pCurrColNode.next.data.head);
            }
            return 0;
        }
        /// <summary>
        /// Anchors the single-row first column, then lays out from the second column's head. With
        /// only one column the anchor is the whole layout. Returns 1 when there is no column.
        /// </summary>
        private int ctl_CalcPos()
        {
            int res = ctl_CalcPos_Init();
            if (res != 0)
                return 1;
            if (DrawDubList.head.next == null)
                return 0;
            return ctl_Calc_NewCol(-100000, DrawDubList.head.next, DrawDubList.head.next.data.head);
        }
        /// <summary>
        /// Builds column colnum from the entries not yet placed and recurses until a pass places
        /// nothing. An entry joins when every id in its dependency string occurs as a jobid in the
        /// previous column, and its copy is visible (vbz 1). Each previous-column row that no new
        /// entry depends on is then copied forward as a hidden row depending only on itself, so
        /// later entries can still reach it. Returns 1 when such a row cannot be slotted in.
        /// </summary>
        private int ctl_AnlyNodeToColRow(int colnum)
        {
            DubListNode<CDrawNodeInfo> pCurrColRowNode;
            Dublist<CDrawNodeInfo> pPrevCol = this.DrawDubList.tail.data;
            Dublist<CDrawNodeInfo> pCurrCol = new Dublist<CDrawNodeInfo>();
            foreach (CDrawNodeInfo log in CurrPosCalcNodeList)
            {
                if (log.dbz == 2)
                    continue;
                int prevdependnum = CIRPub.PubBase.base_CountOfStr(log.leangx, ",");
                int susscnum = 0;
                for (int i = 0; i < prevdependnum; i++)
                {
                    int dependid = int.Parse(CIRPub.PubBase.base_GetValue(log.leangx, ',', i + 1));
                    pCurrColRowNode = pPrevCol.head;
                    while (pCurrColRowNode != null)
                    {
                        CDrawNodeInfo currlog = pCurrColRowNode.data;
                        int currnodeid = currlog.jobid;
                        if (dependid == currnodeid)
                        {
                            ++susscnum;
                            break;
                        }
                        pCurrColRowNode = pCurrColRowNode.next;
                    }
                }
                if (prevdependnum == susscnum)
                {
                    // Marking the original with dbz 2 keeps later passes from placing it again;
                    // the column holds a copy stamped with its column index.
                    log.dbz = 2;

                    CDrawNodeInfo newlog = log.copy();
                    newlog.vbz = 1;
                    newlog.x = colnum;
                    pCurrCol.AddTail(newlog);
                }
            }

            // An empty column ends the recursion with success, and DrawDubList keeps only the
            // columns built so far.
            if (pCurrCol.count == 0)
            {
                pCurrCol.Clear();
                return 0;
            }
            pCurrColRowNode = pPrevCol.head;
            while (pCurrColRowNode != null)
            {
                CDrawNodeInfo currlog = pCurrColRowNode.data;
                // A base_StrStrings result of 0 is taken as the id text occurring in a row's
                // dependency string, meaning some new entry consumes this previous-column row.
                string judgestr = currlog.jobid.ToString();
                DubListNode<CDrawNodeInfo> pCurrCheckRow = pCurrCol.head;
                int susscnum = 0;
                while (pCurrCheckRow != null)
                {
                    currlog = pCurrCheckRow.data;
                    int result = CIRPub.PubBase.base_StrStrings(currlog.leangx, judgestr);
                    if (result == 0)
                    {
                        susscnum = 1;
                        break;
                    }
                    pCurrCheckRow = pCurrCheckRow.next;
                }
                if (susscnum == 0)
                {
                    DubListNode<CDrawNodeInfo> pPrevNodeLog = pCurrColRowNode.prev;
                    // An unconsumed first row goes to the head of the new column, so row order
                    // follows the previous column.
                    if (pPrevNodeLog == null)
                    {
                        CDrawNodeInfo newlog;
                        newlog = pCurrColRowNode.data.copy();
                        newlog.vbz = 0;
                        newlog.leangx = newlog.jobid.ToString() + ",";
                        newlog.x = colnum;
                        pCurrCol.AddHead(newlog);
                    }
                    else
                    {
                        // Otherwise the hidden copy goes right after the last new row, searched
                        // from the tail, that depends on the previous-column row just above it.
                        // That includes a hidden copy already forwarded for that row, so forwarded
                        // rows keep their neighbour order.
                        currlog = pPrevNodeLog.data;
                        string caljudgestr = currlog.jobid.ToString();
                        DubListNode<CDrawNodeInfo> pCurrCalcCheckRow = pCurrCol.tail;
                        susscnum = 0;
                        while (pCurrCalcCheckRow != null)
                        {
                            currlog = pCurrCalcCheckRow.data;
                            int result = CIRPub.PubBase.base_StrStrings(currlog.leangx, caljudgestr);
                            if (result == 0)
                            {
                                CDrawNodeInfo newlog;
                                newlog = pCurrColRowNode.data.copy();
                                newlog.vbz = 0;
                                newlog.leangx = newlog.jobid.ToString() + ",";

                                pCurrCol.InsertAfter(pCurrCalcCheckRow, newlog);
                                susscnum = 1;
                                break;
                            }
                            pCurrCalcCheckRow = pCurrCalcCheckRow.prev;
                        }
                        // No row in the new column refers to the neighbour, so this row has no
                        // place and the whole analysis reports failure.
                        if (susscnum == 0)
                        {
                            return 1;
                        }
                    }
                }
                pCurrColRowNode = pCurrColRowNode.next;
            }
            // The finished column is appended before the next one is built.
            DrawDubList.AddTail(pCurrCol);
            return this.ctl_AnlyNodeToColRow(colnum + 1);
        }
        /// <summary>
        /// Seeds column 0 with CurrPosCalcNodeList[0] alone, so the list's first entry is the root
        /// of the layout. It then builds the remaining columns and computes y values. Returns 1 if
        /// column building fails.
        /// </summary>
        private int ctl_GetNodeDrawInfo()
        {
            // First
            Dublist<CDrawNodeInfo> pCurrCol = new Dublist<CDrawNodeInfo>();
            CDrawNodeInfo fistlog = CurrPosCalcNodeList[0].copy();
            fistlog.vbz = 1;
            fistlog.x = 0;
            CurrPosCalcNodeList[0].dbz = 2;
            pCurrCol.AddTail(fistlog);
            DrawDubList.AddTail(pCurrCol);

            int result = ctl_AnlyNodeToColRow(1);
            if (result != 0)
                return 1;
            return ctl_CalcPos();
        }
        /// <summary>
        /// Writes each visible row's column index and y to the job with the same id, then clears
        /// every column and the column list so the next run starts empty. Hidden pass-through rows
        /// (vbz 0) are skipped, so a job takes the position of its visible row.
        /// </summary>
        private void CopyPosInfo(CData_Modul modul)
        {
            Dublist<CDrawNodeInfo> pPrevColRow;            
            DubListNode<Dublist<CDrawNodeInfo>> pColPtr = DrawDubList.head;            
            CData_Job pJob;
            CPoint pt = new CPoint();
            while (pColPtr != null)
            {
                pPrevColRow = pColPtr.data;
                DubListNode<CDrawNodeInfo> pCurrColRowNode = pPrevColRow.head;
                while (pCurrColRowNode != null)
                {
                    CDrawNodeInfo log = pCurrColRowNode.data;
                    if (log.vbz != 0)
                    {
                        pJob = modul.DataContainer_Job.GetByID(log.jobid);
                        pt.x = log.x; pt.y = log.y;
                        pJob.Pos = pt;
                    }
                    pCurrColRowNode = pCurrColRowNode.next;
                }
                pPrevColRow.Clear();
                pColPtr = pColPtr.next;
            }
            DrawDubList.Clear();
        }
        /// <summary>
        /// Only jnaJobNode jobs take part in the layout. Their GXLean dependency strings drive the
        /// column building.
        /// </summary>
        public void CalcPos(CData_Modul modul)
        {
            // Both lists are instance fields shared by every run, so they are reset first. Only
            // the id and dependency string are taken from each job. The first collected job
            // becomes the root column, so the order returned by ToListNode matters.
            this.CurrPosCalcNodeList.Clear();
            this.DrawDubList.Clear();
            CDrawNodeInfo jGroup;
            List<CData_Job> jobs = modul.DataContainer_Job.ToListNode();
            foreach (CData_Job job in jobs)
            {
                if (job.NodeAttr == EJobNodeAttr.jnaJobNode)
                {
                    jGroup = new CDrawNodeInfo();
                    jGroup.jobid = job.NodeID;
                    jGroup.leangx = job.GXLean;
                    this.CurrPosCalcNodeList.Add(jGroup);                    
                }
            }
            // With no such job nothing is laid out and no job position changes.
            if (this.CurrPosCalcNodeList.Count <= 0)
                return;

            this.ctl_GetNodeDrawInfo();
            this.CopyPosInfo(modul);
        }
        /// <summary>
        /// Renumbers control nodes. The first cntEM gets 1, then each cntServer in list order gets
        /// the next number, followed by every node whose LastCtlNode is that server, each
        /// immediately followed by the nodes whose LastCtlNode is it. Example: EM, server S, agent
        /// A under S and node B under A get 1, 2, 3 and 4. Parent links are compared by reference,
        /// and nodes reached by none of these cases keep their CtlID.
        /// </summary>
        private void GenCtlNodeNo(List<CData_CtlNode> mlist)
        {
            int nNextNO = 1;
            for (int i = 0; i < mlist.Count; ++i)
            {
                if (mlist[i].CtlNodeType == ECtlNodeType.cntEM)
                {
                    mlist[i].CtlID = nNextNO++;
                    break;
                }
            }
            for (int i = 0; i < mlist.Count; ++i)
            {
                if (mlist[i].CtlNodeType == ECtlNodeType.cntServer)
                {
                    mlist[i].CtlID = nNextNO++;
                    for (int j = 0; j < mlist.Count; ++j)
                    {
                        if ((object)mlist[i] == (object)mlist[j].LastCtlNode)
                        {
                            mlist[j].CtlID = nNextNO++;
                            for (int j2 = 0; j2 < mlist.Count; ++j2)
                            {
                                if ((object)mlist[j] == (object)mlist[j2].LastCtlNode)
                                {
                                    mlist[j2].CtlID = nNextNO++;
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Builds the layout input from control nodes: the first EM with no dependencies, then
        /// servers, MAs and SAs, each depending on its parent's CtlID. Type order matters because a
        /// node is taken only when its parent is already listed, so an SA under an MA is found only
        /// after the MAs are added. The list is then sorted by id, and a synthetic sink entry is
        /// appended.
        /// </summary>
        private void GenPosCalcNodeList(List<CData_CtlNode> mlist)
        {
            //EM
            CDrawNodeInfo jGroup;
            foreach (CData_CtlNode m in mlist)
            {
                if (m.CtlNodeType == ECtlNodeType.cntEM)
                {
                    jGroup = new CDrawNodeInfo();
                    jGroup.jobid = m.CtlID;
                    jGroup.leangx = "";
                    this.CurrPosCalcNodeList.Add(jGroup);
                    break;
                }
            }
            //Server
            foreach (CData_CtlNode m in mlist)
            {
                if (m.CtlNodeType == ECtlNodeType.cntServer)
                {
                    if (m.LastCtlNode != null)
                    {
                        if (IsInCalcList(m.LastCtlNode))
                        {
                            jGroup = new CDrawNodeInfo();
                            jGroup.jobid = m.CtlID;
                            jGroup.leangx = m.LastCtlNode.CtlID.ToString() + ",";
                            this.CurrPosCalcNodeList.Add(jGroup);
                        }
                    }
                }
            }
            //MA
            foreach (CData_CtlNode m in mlist)
            {
                if (m.CtlNodeType == ECtlNodeType.cntMAgent)
                {
                    if (m.LastCtlNode != null)
                    {
                        if (IsInCalcList(m.LastCtlNode))
                        {
                            jGroup = new CDrawNodeInfo();
                            jGroup.jobid = m.CtlID;
                            jGroup.leangx = m.LastCtlNode.CtlID.ToString() + ",";
                            this.CurrPosCalcNodeList.Add(jGroup);
                        }
                    }
                }
            }
            //SA
            foreach (CData_CtlNode m in mlist)
            {
                if (m.CtlNodeType == ECtlNodeType.cntSAgent)
                {
                    if (m.LastCtlNode != null)
                    {
                        if (IsInCalcList(m.LastCtlNode))
                        {
                            jGroup = new CDrawNodeInfo();
                            jGroup.jobid = m.CtlID;
                            jGroup.leangx = m.LastCtlNode.CtlID.ToString() + ",";
                            this.CurrPosCalcNodeList.Add(jGroup);
                        }
                    }
                }
            }
            //order            
            {
                // Sorting by CtlID puts the EM, when present numbered 1 by GenCtlNodeNo, first,
                // and ctl_GetNodeDrawInfo uses that first entry as the root.
                this.CurrPosCalcNodeList = this.CurrPosCalcNodeList.OrderBy(s => s.jobid).ToList();
            }

            //sp
            jGroup = new CDrawNodeInfo();
            // The sink's id is mlist.Count + 100. Its dependency string lists every entry whose id
            // is not the first dependency of any entry. Example: entries 1 (""), 2 ("1,"), 3
            // ("2,") and 4 ("1,") give "3,4,", so the sink is placed after the column holding the
            // last of them.
            jGroup.jobid = mlist.Count + 100;
            jGroup.leangx = "";
            {
                for (int i = 0; i < this.CurrPosCalcNodeList.Count; ++i)
                {
                    bool find = false;
                    for (int j = 0; j < this.CurrPosCalcNodeList.Count; ++j)
                    {
                        // Entries with an empty dependency string hold no parent reference and are
                        // skipped; only the first id is read, since each control entry lists one.
                        if (this.CurrPosCalcNodeList[j].leangx != "")
                        {
                            int tempint = int.Parse(CIRPub.PubBase.base_GetValue(this.CurrPosCalcNodeList[j].leangx, ',', 1));
                            if (tempint == this.CurrPosCalcNodeList[i].jobid)
                            {
                                find = true;
                                break;
                            }
                        }
                    }
                    if (!find)
                    {
                        jGroup.leangx += this.CurrPosCalcNodeList[i].jobid.ToString() + ",";
                    }
                }

                this.CurrPosCalcNodeList.Add(jGroup);
            }

        }
        /// <summary>
        /// Linear check by id against the entries added so far, which is why parents must be added
        /// before their children.
        /// </summary>
        private bool IsInCalcList(CData_CtlNode node)
        {
            foreach (CDrawNodeInfo log in CurrPosCalcNodeList)
            {
                if (log.jobid == node.CtlID)
                    return true;
            }
            return false;
        }
        /// <summary>
        /// For each visible row, assigns a new CPoint with the row's column index and y to every
        /// control node whose CtlID matches the row's id, then clears all columns.
        /// </summary>
        private void CopyPosFromCalcList(List<CData_CtlNode> mlist)
        {
            Dublist<CDrawNodeInfo> pPrevColRow;
            DubListNode<Dublist<CDrawNodeInfo>> pColPtr = DrawDubList.head;
            while (pColPtr != null)
            {
                pPrevColRow = pColPtr.data;
                DubListNode<CDrawNodeInfo> pCurrColRowNode = pPrevColRow.head;
                while (pCurrColRowNode != null)
                {
                    CDrawNodeInfo log = pCurrColRowNode.data;
                    if (log.vbz != 0)
                    {
                        for (int i = 0; i < mlist.Count; ++i)
                        {
                            if (mlist[i].CtlID == log.jobid)
                            {
                                mlist[i].Pos = new CPoint() { x = log.x, y = log.y };
                            }
                        }
                    }
                    pCurrColRowNode = pCurrColRowNode.next;
                }
                pPrevColRow.Clear();
                pColPtr = pColPtr.next;
            }
            DrawDubList.Clear();
        }
        public void CalcCtlNodePos(List<CData_CtlNode> mlist)
        {
            this.CurrPosCalcNodeList.Clear();
            this.DrawDubList.Clear();
            // Numbering must come first, because the layout entries use CtlID both as their id and
            // as their parent reference.
            this.GenCtlNodeNo(mlist);
            this.GenPosCalcNodeList(mlist);
            if (this.CurrPosCalcNodeList.Count <= 0)
                return;
            this.ctl_GetNodeDrawInfo();
            this.CopyPosFromCalcList(mlist);
        }
    }
}
