/*
 * Extends a tree view whose items are CIRTreeViewItem objects with whole-tree lookups, text
 * search, tri-state check propagation and subtree expand and collapse. Most lookups go through
 * TreeItemList, which rebuilds a pre-order list of every item on each read, so each lookup walks
 * the full tree. A search selects the next match and then calls ToSelectedItem, which expands that
 * item's ancestors and scrolls it into view. SetCheckItem pushes a check state down through the
 * tree, recomputes it upward, then raises CheckChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using CIRPub;
using CIRData;

namespace WELVEMEX
{
    /// <summary>
    /// 树控件：项为CIRTreeViewItem，支持按Tag查找、搜索、复选联动和整棵子树展开收起
    /// </summary>
    public class CIRTreeView : TreeView
    {
        /// <summary>
        /// Raised by SetCheckItem after a check state has been spread through the tree.
        /// </summary>
        public event EventHandler CheckChanged;

        /// <summary>
        /// 根节点（第一个顶层项）
        /// </summary>
        public CIRTreeViewItem RootNode
        {
            get
            {
                if (Items.Count <= 0)
                {
                    return null;
                }
                // Null when the first top-level item is not a CIRTreeViewItem.
                return Items[0] as CIRTreeViewItem;
            }
        }

        /// <summary>
        /// 当前选中的项
        /// </summary>
        public CIRTreeViewItem SelectedCIRItem
        {
            get { return SelectedItem as CIRTreeViewItem; }
        }

        /// <summary>
        /// 所有项（深度优先，自上而下）
        /// </summary>
        public List<CIRTreeViewItem> TreeItemList
        {
            get
            {
                List<CIRTreeViewItem> list = new List<CIRTreeViewItem>();
                foreach (object obj in Items)
                {
                    AddItemToList(obj as CIRTreeViewItem, list);
                }
                return list;
            }
        }

        /// <summary>
        /// 所有复选框选中的项
        /// </summary>
        public IEnumerable<CIRTreeViewItem> CheckedItemList
        {
            get { return TreeItemList.Where(c => c.IsChecked == true); }
        }

        /// <summary>
        /// Pre-order: each item is listed before its children. An item that is not a
        /// CIRTreeViewItem is skipped together with everything below it.
        /// </summary>
        private void AddItemToList(CIRTreeViewItem item, List<CIRTreeViewItem> list)
        {
            if (item == null)
            {
                return;
            }
            list.Add(item);
            foreach (object obj in item.Items)
            {
                AddItemToList(obj as CIRTreeViewItem, list);
            }
        }

        /// <summary>
        /// 清空树
        /// </summary>
        public void Clear()
        {
            Items.Clear();
        }

        /// <summary>
        /// 从根查找Tag为指定对象（引用相等）的项
        /// </summary>
        public CIRTreeViewItem FindItemFromRootByTag(object tag)
        {
            if (tag == null)
            {
                return null;
            }
            // Compares object references, so an equal but separate object does not match; the
            // first match in pre-order wins.
            return TreeItemList.Find(c => c.Tag == tag);
        }

        /// <summary>
        /// 从根查找流程项：Tag为同一工程下同一流程ID的流程
        /// </summary>
        public CIRTreeViewItem FindFlowItemFromRootByID(CData_Flow flow)
        {
            if (flow == null)
            {
                return null;
            }
            return TreeItemList.Find(c =>
            {
                CData_Flow itemflow = c.Tag as CData_Flow;
                // Two flows match when both FlowID and AppName are equal, whatever their other
                // fields or identity.
                return itemflow != null && itemflow.FlowID == flow.FlowID && itemflow.AppName == flow.AppName;
            });
        }

        /// <summary>
        /// 查找下一个标题包含文字的项（忽略大小写），到末尾后回到第一个
        /// </summary>
        public void SearchItem(string searchText)
        {
            List<CIRTreeViewItem> itemlist = TreeItemList.FindAll(c => c.Title.ToUpper().Contains(searchText.ToUpper().Trim()));
            if (itemlist.Count == 0)
            {
                return;
            }
            // pos is -1 when the selection is not one of the matches, so the first match is
            // chosen. Example: with three matches and the third selected, Count 3 equals pos + 1 =
            // 3, so the search wraps to the first match and reports that it has returned to the
            // start.
            int pos = itemlist.FindIndex(c => c == SelectedItem);
            if (itemlist.Count == pos + 1)
            {
                itemlist[0].IsSelected = true;
                CIRMessageBox.ShowInfo("查询达到搜索起始点！");
            }
            else
            {
                itemlist[pos + 1].IsSelected = true;
            }
            ToSelectedItem();
        }

        /// <summary>
        /// Spreads the item's check state to all its descendants, then sets each ancestor to
        /// checked when all its children are checked, unchecked when none is, and undetermined
        /// otherwise. Raises CheckChanged.
        /// </summary>
        public void SetCheckItem(CIRTreeViewItem item)
        {
            if (item == null)
            {
                return;
            }
            SetChildsChecked(item, item.IsChecked);

            CIRTreeViewItem parent = item.Parent as CIRTreeViewItem;
            while (parent != null)
            {
                // Each ancestor is recomputed from its direct children, which already hold their
                // new states because the loop moves up one level at a time. Example: one checked
                // child and one unchecked child give null, and an undetermined child also makes
                // its parent undetermined.
                List<CIRTreeViewItem> childs = parent.Items.OfType<CIRTreeViewItem>().ToList();
                if (childs.All(c => c.IsChecked == true))
                {
                    parent.IsChecked = true;
                }
                else if (childs.All(c => c.IsChecked == false))
                {
                    parent.IsChecked = false;
                }
                else
                {
                    parent.IsChecked = null;
                }
                parent = parent.Parent as CIRTreeViewItem;
            }

            if (CheckChanged != null)
            {
                CheckChanged(this, EventArgs.Empty);
            }
        }

        private void SetChildsChecked(CIRTreeViewItem item, bool? isChecked)
        {
            foreach (object obj in item.Items)
            {
                CIRTreeViewItem child = obj as CIRTreeViewItem;
                if (child != null)
                {
                    // An undetermined (null) state is copied down unchanged.
                    child.IsChecked = isChecked;
                    SetChildsChecked(child, isChecked);
                }
            }
        }

        /// <summary>
        /// 展开选中项的所有上级并将其滚动到可见
        /// </summary>
        public void ToSelectedItem()
        {
            CIRTreeViewItem item = SelectedCIRItem;
            if (item == null)
            {
                return;
            }
            // Expanding every ancestor makes the item visible in the tree. UpdateLayout then runs
            // a layout pass, so BringIntoView has a laid-out item to scroll to.
            CIRTreeViewItem parent = item.Parent as CIRTreeViewItem;
            // The loop stops at a top-level item, whose Parent is the tree view rather than a
            // CIRTreeViewItem.
            while (parent != null)
            {
                parent.IsExpanded = true;
                parent = parent.Parent as CIRTreeViewItem;
            }
            UpdateLayout();
            item.BringIntoView();
            item.Focus();
        }

        /// <summary>
        /// 展开选中项及其全部下级
        /// </summary>
        public void ExpandSelectedItemSubtree()
        {
            // Does nothing when no CIRTreeViewItem is selected.
            SetSubtreeExpanded(SelectedCIRItem, true);
        }

        /// <summary>
        /// 收起选中项及其全部下级
        /// </summary>
        public void CollapseSelectedItemSubtree()
        {
            SetSubtreeExpanded(SelectedCIRItem, false);
        }

        private void SetSubtreeExpanded(CIRTreeViewItem item, bool isExpanded)
        {
            if (item == null)
            {
                return;
            }
            // An item that is not a CIRTreeViewItem is skipped along with its children.
            item.IsExpanded = isExpanded;
            foreach (object obj in item.Items)
            {
                SetSubtreeExpanded(obj as CIRTreeViewItem, isExpanded);
            }
        }
    }
}
