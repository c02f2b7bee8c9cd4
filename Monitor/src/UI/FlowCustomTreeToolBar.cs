/*
 * A toolbar for a flow tree with refresh, expand and collapse buttons. The buttons are created
 * without commands, and their Click events are wired here. Expand and collapse act on the subtree
 * of the tree's selected item, and the refresh handler has an empty body.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using CIRResources;
using WELVEMEX;

namespace Monitor.UI
{
    public class FlowCustomTreeToolBar : CIRToolBar
    {
        private CIRTreeView mTree;

        #region "初始化"
        /// <summary>
        /// A separator divides refresh from the expand and collapse pair.
        /// </summary>
        private void InitToolBar()
        {
            UserContrlToolButton mRefresh = base.AddCMDButton(null, ECommonICON.BMResourceRefresh, "刷新");
            mRefresh.Click += new EventHandler(btnRefresh_Click);

            base.AddChild(new UserControlSeparator()); 

            UserContrlToolButton mExpand = base.AddCMDButton(null, ECommonICON.BMResourceExpand, "展开");
            mExpand.Click += new EventHandler(btnExpand_Click);

            UserContrlToolButton mCollapse = base.AddCMDButton(null, ECommonICON.BMResourceCollapse, "折叠");
            mCollapse.Click += new EventHandler(btnCollpse_Click);
        }
        #endregion

        #region "事件处理"
        private void btnCollpse_Click(object sender, EventArgs e)
        {
            mTree.CollapseSelectedItemSubtree();
        }

        private void btnExpand_Click(object sender, EventArgs e)
        {
            mTree.ExpandSelectedItemSubtree();
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
        }
        #endregion

        /// <summary>
        /// This constructor leaves mTree null, so expand and collapse need an instance made with
        /// the tree constructor.
        /// </summary>
        public FlowCustomTreeToolBar()
        {
            InitToolBar();
        }

        /// <summary>
        /// The tree is stored before InitToolBar, so the button handlers can reach it.
        /// </summary>
        public FlowCustomTreeToolBar(FlowCustomTree tree)
        {
            mTree = tree;
            InitToolBar();
        }
    }
}
