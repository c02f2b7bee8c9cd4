/*
 * Two data-only classes: CNodeBlockInfo records a block's integer positions and the first and last
 * DubListNode entries it uses, and CDrawNodeInfo holds one node's job id, a string and five
 * integers.
 */
using CIRPub;

namespace CIRData
{
    internal class CNodeBlockInfo
    {
        public int prevpos;
        public int nextpos;
        public int xdkd;
        //本块中开始使用的节点
        public DubListNode<CDrawNodeInfo> pBeginNode;
        //本块中结束使用的节点（包括本节点）
        public DubListNode<CDrawNodeInfo> pEndNode;
    }

    internal class CDrawNodeInfo
    {
        public int jobid;
        public string leangx;
        public int x;
        public int y;
        public int dbz;
        public int vbz;
        /// <summary>
        /// Every field is a value type or an immutable string, so the copy shares no mutable state
        /// with its source.
        /// </summary>
        public CDrawNodeInfo copy()
        {
            return new CDrawNodeInfo
            {
                jobid = jobid,
                leangx = leangx,
                x = x,
                y = y,
                dbz = dbz,
                vbz = vbz
            };
        }
    }
}
