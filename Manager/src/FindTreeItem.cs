/*
 * Extension methods that find or remove nodes in a WPF TreeView by matching each item's Header
 * with reference equality. Both walks recurse through every nested TreeViewItem, and every item in
 * the tree must be a TreeViewItem. RemoveNode removes at most one match per item list.
 * FindTreeViewItemByHeader first flattens the whole tree into a pre-order list and then takes the
 * first match from it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace Manager
{
    public static class FindTreeItem
    {
        /// <summary>
        /// Top-level items are checked in order. A match ends the scan. Every non-matching item has
        /// its own subtree searched, so matches under several different branches can each be
        /// removed.
        /// </summary>
        public static void RemoveNode(this TreeView tree, object itemHeader)
        {
            foreach (var item in tree.Items)
            {
                TreeViewItem treeItem = item as TreeViewItem;

                // Header is typed object, so == compares references: a different string with the
                // same text does not match.
                if (treeItem.Header == itemHeader)
                {
                    tree.Items.Remove(treeItem);
                    // Stopping right after Remove matters, because the collection being enumerated
                    // has just changed and the loop must not continue over it.
                    break;
                }
                else
                {
                    RemoveChildNode(treeItem, itemHeader);
                }
            }
        }

        private static void RemoveChildNode(TreeViewItem itemNode, object itemHeader)
        {
            foreach (var item in itemNode.Items)
            {
                TreeViewItem treeItem = item as TreeViewItem;

                if (treeItem.Header == itemHeader)
                {
                    itemNode.Items.Remove(treeItem);
                    break;
                }
                else
                {
                    RemoveChildNode(treeItem, itemHeader);
                }
            }
        }

        /// <summary>
        /// 在树上找到该树结点项
        /// </summary>
        /// <param name="tree">树</param>
        /// <param name="itemHeader">树结点项</param>
        /// <returns></returns>
        public static TreeViewItem FindTreeViewItemByHeader(this TreeView tree, object itemHeader)
        {
            List<TreeViewItem> list = GetAllItems(tree);

            // First throws InvalidOperationException when no item matches. With duplicates, the
            // earliest item in pre-order (parent before children) wins.
            var item = list.First(t => t.Header == itemHeader);

            return item;
        }

        /// <summary>
        /// Builds a pre-order list: each top-level item, then its descendants via GetItems, before
        /// the next sibling.
        /// </summary>
        private static List<TreeViewItem> GetAllItems(TreeView tree)
        {
            List<TreeViewItem> list = new List<TreeViewItem>();

            foreach (var item0 in tree.Items)
            {
                TreeViewItem treeItem = item0 as TreeViewItem;
                list.Add(treeItem);

                if (treeItem.HasItems)
                {
                    list.AddRange(GetItems(treeItem));
                }
            }

            return list;
        }

        private static List<TreeViewItem> GetItems(TreeViewItem treeItem)
        {
            List<TreeViewItem> list = new List<TreeViewItem>();


            foreach (var item0 in treeItem.Items)
            {
                TreeViewItem ti = item0 as TreeViewItem;
                list.Add(ti);

                if (ti.HasItems)
                {
                    list.AddRange(GetItems(ti));
                }
            }
            return list;
        }
    }
}
