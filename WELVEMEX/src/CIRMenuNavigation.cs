/*
 * Builds a one-row menu that shows the chain of modules from the top of a call tree down to the
 * current module. Each module that has sub-modules is followed by a ">" drop-down listing them.
 * Setting either the current module or the tree rebuilds the menu, and nothing is shown until both
 * have been set. Any module entry, in the path or in a drop-down, stores its module in ClickData
 * and then raises Click, so a handler reads ClickData to learn which module was chosen.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using CIRPub;
using CIRData;

namespace WELVEMEX
{
    /// <summary>
    /// 模块导航栏：显示从顶层模块到当前模块的路径，每个模块可点击；
    /// 模块之后的“>”列出其下级模块
    /// </summary>
    public class CIRMenuNavigation : Border
    {
        private CIRMenu mMenu = new CIRMenu();
        private CTreeList<CData_Modul> mTree;
        private CData_Modul mModul;
        /// <summary>
        /// Not reset after Click is raised, so it stays the last chosen module until another entry
        /// is clicked.
        /// </summary>
        private CData_Modul mClickData;

        public event EventHandler Click;

        /// <summary>
        /// 最近一次点击的模块
        /// </summary>
        public CData_Modul ClickData
        {
            get { return mClickData; }
        }

        /// <summary>
        /// 当前模块
        /// </summary>
        public CData_Modul MModul
        {
            set
            {
                mModul = value;
                Refresh();
            }
        }

        /// <summary>
        /// 模块调用树
        /// </summary>
        public CTreeList<CData_Modul> MTree
        {
            set
            {
                mTree = value;
                Refresh();
            }
        }

        private CIRNeviMenuItem CreateModulItem(CData_Modul modul)
        {
            CIRNeviMenuItem item = new CIRNeviMenuItem(modul);
            item.Click += new RoutedEventHandler(item_Click);
            return item;
        }

        private void item_Click(object sender, RoutedEventArgs e)
        {
            // A sub-item's click bubbles through its parent items; only the clicked one counts.
            e.Handled = true;
            mClickData = (sender as CIRNeviMenuItem).MModul;
            if (Click != null)
            {
                Click(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// 重建导航路径
        /// </summary>
        public void Refresh()
        {
            mMenu.Items.Clear();
            if (mModul == null || mTree == null)
            {
                return;
            }
            // The container rebuilds its tree on each read, so the current modules are taken.
            if (mModul.Parent != null)
            {
                mTree = mModul.Parent.MTree;
            }
            // Walks from the current module's node up to the first node without data, inserting at
            // the front so the list reads top-down. For a tree root (no data) > A > B with B
            // current, the path becomes [A, B]. If FindNode finds nothing, the loop never runs and
            // the menu stays empty.
            CTreeListNode<CData_Modul> node = mTree.FindNode(mModul);
            List<CTreeListNode<CData_Modul>> path = new List<CTreeListNode<CData_Modul>>();
            while (node != null && node.Data != null)
            {
                path.Insert(0, node);
                node = node.Parent;
            }

            foreach (CTreeListNode<CData_Modul> pathnode in path)
            {
                mMenu.Items.Add(CreateModulItem(pathnode.Data));
                // Only nodes with children get a ">" entry, and it lists their direct children,
                // not deeper levels.
                if (pathnode.Childs.Count > 0)
                {
                    CIRMenuItem childsItem = new CIRMenuItem(">");
                    foreach (CTreeListNode<CData_Modul> child in pathnode.Childs)
                    {
                        childsItem.Items.Add(CreateModulItem(child.Data));
                    }
                    mMenu.Items.Add(childsItem);
                }
            }
        }

        public CIRMenuNavigation()
        {
            Height = 24;
            Child = mMenu;
        }
    }
}
