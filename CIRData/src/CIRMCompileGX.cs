/*
 * Fills in GXLean for every job node in a module's job tree: a string of NodeIDs, each followed by
 * a comma, naming the job nodes that immediately precede it in serial order. CompileGX stores the
 * module and walks the tree from the root. For each job node, gx_GetNodeLeanInfo climbs through
 * the parents, and under a serial parent it looks at earlier siblings. There, a serial group
 * contributes its last non-empty child and a parallel group contributes all its job nodes. Results
 * build up in the shared mLeanString, which CompileAllNode resets for each job node.
 */
using CIRPub;

namespace CIRData
{
    /// <summary>
    /// 主机点格象机点.
    /// </summary>
    class CIRMCompileGX
    {

        /// <summary>
        /// Set by CompileGX; every helper reads the job tree through it, so the helpers only work
        /// once CompileGX has set it.
        /// </summary>
        private CData_Modul mModul;

        private string mLeanString;


        /// <summary>
        /// Looks at a serial group's last child. A job node is appended, a group is searched
        /// according to its own run kind, and an empty result moves on to that child's previous
        /// sibling. Returns 1 when something was appended, else 0. Example: the group [job 5, job
        /// 7, empty group] appends "7,".
        /// </summary>
        private int gx_GetFromSNode(CTreeListNode<CData_Job> jobtreenode)
        {

            CTreeListNode<CData_Job> NodeTmp = mModul.DataContainer_Job.TailChildNode(jobtreenode);

            if (NodeTmp == null)
            {
                return 0;
            }
            if (NodeTmp.Data.NodeAttr == EJobNodeAttr.jnaJobNode)
            {
                mLeanString = mLeanString + NodeTmp.Data.NodeID.ToString() + ",";
                return 1;
            }
            else
            {
                int found;
                if (NodeTmp.Data.RunAttr == EJobRunAttr.jraSerial)
                    found = gx_GetFromSNode(NodeTmp);
                else
                    found = gx_GetFromPNode(NodeTmp);
                if (found == 0)
                    return gx_GetFromPrev(NodeTmp);
                return found;
                //先取父亲的前一个兄弟，若无依次。
            }
        }
        /// <summary>
        /// Walks every child of a parallel group, appending each job node found and recursing into
        /// groups, and returns 1 if any child contributed. Example: children job 3 and job 4 append
        /// "3,4,".
        /// </summary>
        private int gx_GetFromPNode(CTreeListNode<CData_Job> jobtreenode)
        {
            CTreeListNode<CData_Job> NodeTmp = mModul.DataContainer_Job.FirstChildNode(jobtreenode);
            int found = 0;
            while (NodeTmp != null)
            {
                if (NodeTmp.Data.NodeAttr == EJobNodeAttr.jnaJobNode)
                {
                    mLeanString = mLeanString + NodeTmp.Data.NodeID.ToString() + ",";
                    found = 1;
                }
                else
                {
                    int childFound;
                    if (NodeTmp.Data.RunAttr == EJobRunAttr.jraSerial)
                        childFound = gx_GetFromSNode(NodeTmp);
                    else
                        childFound = gx_GetFromPNode(NodeTmp);
                    if (childFound > 0)
                    {
                        found = 1;
                    }

                }



                NodeTmp = mModul.DataContainer_Job.NextNode(NodeTmp);
            }
            return found;
        }
        /// <summary>
        /// Runs the same search as gx_GetFromSNode but starts at the previous sibling of the given
        /// node, so it keeps stepping backwards past groups that contribute nothing.
        /// </summary>
        private int gx_GetFromPrev(CTreeListNode<CData_Job> jobtreenode)
        {
            CTreeListNode<CData_Job> NodeTmp = mModul.DataContainer_Job.PrevNode(jobtreenode);

            if (NodeTmp == null)
            {
                return 0;
            }
            if (NodeTmp.Data.NodeAttr == EJobNodeAttr.jnaJobNode)
            {
                mLeanString = mLeanString + NodeTmp.Data.NodeID.ToString() + ",";
                return 1;
            }
            else
            {
                int found;
                if (NodeTmp.Data.RunAttr == EJobRunAttr.jraSerial)
                    found = gx_GetFromSNode(NodeTmp);
                else
                    found = gx_GetFromPNode(NodeTmp);
                if (found == 0)
                {
                    return gx_GetFromPrev(NodeTmp);
                }
                return found;
                //先取父亲的前一个兄弟，若无依次。
            }
        }


        /// <summary>
        /// Under a parallel parent the siblings are skipped and the search moves up. Under a serial
        /// parent it first tries the earlier siblings and moves up only if none contribute. The
        /// climb stops at the root, whose parent is null. Example: for root serial [job 1, parallel
        /// [job 2, job 3], job 4], job 4 gets "2,3,", jobs 2 and 3 get "1,", and job 1 gets an
        /// empty string.
        /// </summary>
        private  void gx_GetNodeLeanInfo(CTreeListNode<CData_Job> jobtreenode)
        {
            CTreeListNode<CData_Job> ParentNod = mModul.DataContainer_Job.ParentNode(jobtreenode);
            if (ParentNod == null)
            {
                return;
            }
            if (ParentNod.Data.RunAttr == EJobRunAttr.jraSerial)
            {
                int found = gx_GetFromPrev(jobtreenode);
                if (found == 0)
                {
                    gx_GetNodeLeanInfo(ParentNod);
                }
            }
            else
            {
                gx_GetNodeLeanInfo(ParentNod);          
            }
        }


        private  void CompileAllNode(CTreeListNode<CData_Job> jobtreenode)
        {
            if (jobtreenode == null)
            {
                return;
            }
            if (jobtreenode.Data.NodeAttr == EJobNodeAttr.jnaJobNode)
            {
                // Reset here because the helpers only ever append.
                mLeanString = "";
                gx_GetNodeLeanInfo(jobtreenode);
            
                jobtreenode.Data.GXLean = mLeanString;
            }
            else
            {

              // Group nodes get no GXLean of their own; their children are processed in order.
              System.Collections.Generic.List<CTreeListNode<CData_Job>> List = mModul.DataContainer_Job.ChildNodes(jobtreenode);

                for (int jj = 0; jj < List.Count; jj++)
                {
                    CompileAllNode(List[jj]);
                }
            }

        }

        public void CompileGX(CData_Modul modul)
        {
            mModul = modul;
            CompileAllNode(mModul.DataContainer_Job.RootNode());
        }
    }
}
