/*
 * Builds the node maintenance page from three controls: a resource tree, a node manager and a node
 * relation view, each placed into its container on the page. The page subscribes to the node
 * manager's NodeChanged event and redraws the tree whenever it fires, so the tree follows changes
 * to the nodes.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Manager
{
    /// <summary>
    /// 结点维护页面
    /// </summary>
    public partial class AppNode : System.Windows.Controls.Page
    {
        UserControlResouseTree tree;
        UserControlNodeRelation ucNodeRelation;
        UserControlNodeManager ucNodeManager;

        public AppNode()
        {
            InitializeComponent();

            tree = new UserControlResouseTree();
            tree.MinWidth = 50; tree.MaxWidth = 600;
            mBorderTree.Child = tree;

            this.InitNodeManager();
            this.InitNodeRelation();
            // Subscribing has to come after InitNodeManager, which creates ucNodeManager. After
            // that, each successful save or delete in the node manager refreshes the tree.
            ucNodeManager.NodeChanged += new EventHandler(ucNodeManager_NodeChanged);
        }

        private void ucNodeManager_NodeChanged(object sender, EventArgs e)
        {
            tree.FlashCtlNodeTree();
        }

        private void InitNodeManager()
        {
            ucNodeManager = new UserControlNodeManager();            
            nodeManager.Content = ucNodeManager;
        }

        private void InitNodeRelation()
        {
            ucNodeRelation = new UserControlNodeRelation();
            nodeRelation.Content = ucNodeRelation;
        }

        #region otherEvent
        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Returns early when nothing was added to the selection or when the first added item
            // is not a TabItem.
            if (e.AddedItems.Count == 0) return;
            if (!(e.AddedItems[0] is TabItem)) return;
            TabItem item = e.AddedItems[0] as TabItem;
        }

        #endregion              
    }
}
