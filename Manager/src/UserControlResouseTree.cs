/*
 * Builds a control-node tree from the global container: the single EM node becomes the root, and
 * each node's children are the nodes whose LastCtlNode is that node, added recursively with an
 * icon chosen by node type. FlashCtlNodeTree clears the items and rebuilds them from the same
 * container, so edits to it appear only after that call. The root is expanded fully after each
 * build.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using CIRComm;
using CIRData;
using CIRPub;
using CIRResources;
using WELVEMEX;


namespace Manager
{
    public class UserControlResouseTree : UserControl
    {
        /// <summary>
        /// Taken once at construction, and every rebuild reads this same container object.
        /// </summary>
        private CIRData.CDataContainer_CtlNode mCtlNodeContainer = Global.CIRData.DataContainer_CtlNode;

        private CIRTreeView tree = new CIRTreeView();

        /// <summary>
        /// 加载模块控制树
        /// </summary>
        public UserControlResouseTree()
        {
            this.Content = tree;

            InitTree();
        }

        /// <summary>
        /// 刷新树
        /// </summary>
        public void FlashCtlNodeTree()
        {
            // Without the Clear, a rebuild would add a second root beside the old one.
            tree.Items.Clear();
            InitTree();
        }

        /// <summary>
        /// 设置树根结点
        /// </summary>
        private void InitTree()
        {
            
            // SingleOrDefault throws if more than one EM node exists; with none, the tree stays
            // empty.
            CData_CtlNode rootNode = mCtlNodeContainer.List.SingleOrDefault(t => t.CtlNodeType == ECtlNodeType.cntEM);

            if (rootNode == null)
            {
                return;
            }

            CIRTreeViewItem rootNode_Tree = new CIRTreeViewItem(
                SImageManager.ImageManager.CtlNodePicture(ECtlNode.EM).Source, rootNode.Name);

            tree.Items.Add(rootNode_Tree);

            CheckChildNode(rootNode, rootNode_Tree);

            // Called after all descendants are attached, so the whole tree is open at once.
            rootNode_Tree.ExpandSubtree();
        }

        private void CheckChildNode(CData_CtlNode parentCtlNode, CIRTreeViewItem node)
        {
            // Each call scans the full node list, so a build touches the list once per node. The
            // LastCtlNode links must form a tree, because a cycle would recurse without end.
            var t = mCtlNodeContainer.List.Where(c => c.LastCtlNode == parentCtlNode);

            if (t != null && t.Count() > 0)
            {
                foreach (CData_CtlNode cd_node in t)
                {
                    // For any child type other than Server, MAgent or SAgent, node_sub is still null
                    // when it is added and recursed into.
                    CIRTreeViewItem node_sub = null;
                    if (cd_node.CtlNodeType == ECtlNodeType.cntServer)
                    {
                        node_sub = new CIRTreeViewItem(SImageManager.ImageManager.CtlNodePicture(ECtlNode.Server).Source, cd_node.Name);
                    }
                    else if (cd_node.CtlNodeType == ECtlNodeType.cntMAgent)
                    {
                        node_sub = new CIRTreeViewItem(SImageManager.ImageManager.CtlNodePicture(ECtlNode.MAgent).Source, cd_node.Name);
                    }
                    else if (cd_node.CtlNodeType == ECtlNodeType.cntSAgent)
                    {
                        node_sub = new CIRTreeViewItem(SImageManager.ImageManager.CtlNodePicture(ECtlNode.SAgent).Source, cd_node.Name);
                    }
                    node.Items.Add(node_sub);

                    // Recursion depth equals the depth of the node hierarchy.
                    CheckChildNode(cd_node, node_sub);
                }
            }
        }
    }
}
