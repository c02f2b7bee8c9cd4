/*
 * Side panel titled "窗口列表" that lists the open MDI children in a list box and keeps the list in
 * step with the MDI manager. A new child is inserted at the top of the list, and its Closed and
 * GotFocus events are hooked. Closing a child removes its entry, and focusing it marks the entry
 * again. Choosing an entry focuses that child. After each change the panel restyles the items and
 * swaps its own context menu for the selected item's menu.
 */
using CIRPub;
using WELVEMEX;
using System;
using System.Windows;
using System.Windows.Controls;
using WPF.MDI;

namespace Monitor.UI
{
    public class WindowsListModule : CIRHeaderedForm
    {
        private Grid myGrid = new Grid();
        private CIRListBox mListBox = new CIRListBox();
        private MdiManager mMdiManager;

        /// <summary>
        /// 设置当前列表项为选中，高亮
        /// </summary>
        private void SetSelectItem()
        {
            // Marks the entry of the MDI container's top child. When a match is found it sets
            // IsSelected and returns without calling SetItemStyle; SetItemStyle runs only when no
            // entry matches.
            MdiChild currMdiChild = mMdiManager.MMdiContainer.GetTopChild();
            if (currMdiChild == null)
            {
                return;
            }
            for (int i = 0; i < mListBox.Items.Count; i++)
            {
                MDIChildListItem item = mListBox.Items[i] as MDIChildListItem;
                if (item.MMdiChild == currMdiChild)
                {
                    item.IsSelected = true;
                    return;
                }
            }
            SetItemStyle();
        }

        /// <summary>
        /// 设置item样式 如果选中颜色高亮显示
        /// </summary>
        private void SetItemStyle()
        {
            for (int i = 0; i < mListBox.Items.Count; i++)
            {
                MDIChildListItem item = mListBox.Items[i] as MDIChildListItem;
                if (item == null)
                {
                    continue;
                }
                if (item.IsSelected)
                {
                    item.SetSelectedStyle();
                }
                else
                {
                    item.SetNotSelectedStyle();
                }
            }
        }

        /// <summary>
        /// 设置右键菜单
        /// </summary>
        private void SetContextMenu()
        {
            MDIChildListItem item = mListBox.SelectedItem as MDIChildListItem;
            if (item == null)
            {
                // With no selected entry the panel gets an empty hidden menu, so a right-click
                // shows nothing instead of an earlier item's menu.
                this.ContextMenu = new ContextMenu() { Visibility = Visibility.Hidden };
                return;
            }
            this.ContextMenu = item.CurrMDIMenu;
        }

        /// <summary>
        /// 监听窗口添加事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mMdiManager_MdiChildAdded(object sender, EventArgs e)
        {
            MdiChild currMdiChild = sender as MdiChild;
            if (currMdiChild == null)
            {
                return;
            }
            MDIChildListItem item = new MDIChildListItem(currMdiChild);
            // Inserting at index 0 keeps the newest window first.
            mListBox.Items.Insert(0, item);
            SetSelectItem();

            // Each child is subscribed once, when it is added; the Closed handler then finds its
            // entry by reference to that child.
            currMdiChild.Closed += this.addMidChild_Closed;
            currMdiChild.GotFocus += this.addMidChild_GotFocus;
        }

        private void addMidChild_GotFocus(object sender, RoutedEventArgs e)
        {
            SetSelectItem();
            SetContextMenu();
        }
        /// <summary>
        /// 窗口关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void addMidChild_Closed(object sender, RoutedEventArgs e)
        {
            for (int i = 0; i < mListBox.Items.Count; i++)
            {
                MDIChildListItem item = mListBox.Items[i] as MDIChildListItem;
                // Matches the closed child by reference and removes only the first match.
                if (item.MMdiChild == sender)
                {
                    mListBox.Items.RemoveAt(i);
                    break;
                }
            }
            SetSelectItem();
            SetContextMenu();
        }

        private void mListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            MDIChildListItem item = mListBox.SelectedItem as MDIChildListItem;
            // Focus is requested only while the child still has a container.
            if(item != null&&item.MMdiChild.Container!=null)
            {
                item.MMdiChild.Focus();                
            }
            SetItemStyle();
            SetContextMenu();
        }

        public WindowsListModule(MdiManager mdiManager) : base("窗口列表")
        {
            myGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(300, GridUnitType.Star) });
            mListBox.SetValue(ScrollViewer.HorizontalScrollBarVisibilityProperty, ScrollBarVisibility.Disabled);
            mListBox.BorderThickness = new Thickness(0);
            this.Content = mListBox;
      
            mMdiManager = mdiManager;
            // Because the subscription happens in the constructor, only children added after this
            // panel exists appear in the list.
            mMdiManager.MdiChildAdded += new EventHandler(mMdiManager_MdiChildAdded);
            mListBox.SelectionChanged += new SelectionChangedEventHandler(mListBox_SelectionChanged);
        }
    }
}
