/*
 * Builds the window menu: fixed commands for arranging and closing MDI windows, followed by one
 * entry per open MDI child. The entries are kept in step with the manager's MdiChildAdded event
 * and with each child's Closed, GotFocus, TitleChanged and PageChanged events. Child entries sit
 * at the tail of Items, and mMdiMenuItemList holds just those entries, so its count locates where
 * that block begins. Focusing or closing a child reruns SetSelectedItem, which checks the top
 * child's entry and moves it to the head of the block.
 */
using System;
using System.Collections.Generic;
using WELVEMEX;
using CIRResources;
using Monitor.Control;
using System.Windows;
using WPF.MDI;

namespace Monitor
{
   public class WindowMenu:CIRMenuItem
    {
        CIRMenuItem mMidHorizontalMenuItem;
        CIRMenuItem mMidVerticalMenuItem;
        CIRMenuItem mMdiCascadeMenuItem;
        CIRMenuItem mMdiCloseAllMenuItem;
       CIRMenuItem mMdiWindowListDialogMenuItem;
       
       MdiManager mMdiManager;
       /// <summary>
       /// Each entry is tagged with its MdiChild; Count must equal the number of child entries in
       /// Items for GetMdiWindowListFirstIndex to be right.
       /// </summary>
       private List<CIRMenuItem> mMdiMenuItemList = null;
       CIRMenuItem mMdiCloseMenuItem;

       /// <summary>
       /// The sender is expected to be the new child itself; any sender that is not an MdiChild is
       /// ignored.
       /// </summary>
       private void mMdiManager_MdiChildAdded(object sender, EventArgs e)
       {
           MdiChild newMidChild = sender as MdiChild;
           if (newMidChild == null)
           {
               return;
           }
           // New entries go to the head of the child block, matching Insert(0) below: with the
           // eight fixed items and no windows, 8 minus 0 gives 8, just after "窗口(W)..."; with one
           // window open, 9 minus 1 again gives 8, above the older entry.
           int firstIndex = GetMdiWindowListFirstIndex();
           CIRMenuItem tempMenuItem = InsertCIRMenuItem(firstIndex, newMidChild.Title, null, ECommonICON.WindowsListNotSelected);
           mMdiMenuItemList.Insert(0, tempMenuItem);
           tempMenuItem.Tag = newMidChild;
           tempMenuItem.Click += new RoutedEventHandler(selectedItem_Click);


           newMidChild.Closed += new RoutedEventHandler(newMidChild_Closed);
           newMidChild.GotFocus += new RoutedEventHandler(newMdiChild_GotFocus);

           // Only CIRMdiChild windows raise title and page events; a plain MdiChild entry keeps
           // its initial title.
           CIRMdiChild newCirMidChild = sender as CIRMdiChild;
           if (newCirMidChild != null)
           {
               newCirMidChild.PageChanged += new EventHandler(newMdiChild_PageChanged);
               newCirMidChild.TitleChanged += new EventHandler(newMdiChild_TitleChanged);
           }
       }
       void newMdiChild_TitleChanged(object sender, EventArgs e)
       {
           CIRMdiChild child = sender as CIRMdiChild;
           CIRMenuItem tempMenuItem = mMdiMenuItemList.Find(delegate(CIRMenuItem c)
           {
               return c.Tag == sender;
           });
           tempMenuItem.ItemHeader = child.Title;
       }
       void newMdiChild_PageChanged(object sender, EventArgs e)
       {
           CIRMdiChild child = sender as CIRMdiChild;
           CIRMenuItem tempMenuItem = mMdiMenuItemList.Find(delegate(CIRMenuItem c)
           {
               return c.Tag == sender;
           });
           tempMenuItem.ItemHeader = child.Title;
       }

       /// <summary>
       /// Index in Items of the first child entry, because the block is the last
       /// mMdiMenuItemList.Count items.
       /// </summary>
       int GetMdiWindowListFirstIndex()
       {
           return Items.Count - mMdiMenuItemList.Count;
       }

       void selectedItem_Click(object sender, RoutedEventArgs e)
       {
           CIRMenuItem menuItem = sender as CIRMenuItem;
           if (menuItem != null)
           {
               MdiChild child = menuItem.Tag as MdiChild;
               if (child != null)
               {
                   child.Focused = true;
               }
           }
       }

       void newMdiChild_GotFocus(object sender, RoutedEventArgs e)
       {
           SetSelectedItem();
       }

       /// <summary>
       /// Removes the entry from both Items and the list so their counts stay in step, then
       /// re-marks the new top child.
       /// </summary>
       void newMidChild_Closed(object sender, RoutedEventArgs e)
       {     
           MdiChild tempMdiChild = sender as MdiChild;
           CIRMenuItem deleteItem = mMdiMenuItemList.Find(delegate(CIRMenuItem c)
           {
               return c.Tag == tempMdiChild;
           });
           Items.Remove(deleteItem);
           mMdiMenuItemList.Remove(deleteItem);
           SetSelectedItem(); 
       }

       private void InitMenu()
       {
           mMdiMenuItemList = new List<CIRMenuItem>();

           //横向排列
           mMidHorizontalMenuItem = AddCIRMenuItem("横向排列", Commands.CMDMdiHorizontal, ECommonICON.BMMdiHorizontal, MainWindowCommandBinding.Common);
           //纵向排列（水平平铺活动窗口）
           mMidVerticalMenuItem = AddCIRMenuItem("纵向排列", Commands.CMDMdiVertical, ECommonICON.BMMdiVertical, MainWindowCommandBinding.Common);
           //窗口层叠
           mMdiCascadeMenuItem = AddCIRMenuItem("窗口层叠", Commands.CMDMdiCascade, ECommonICON.BMMdiCascade, MainWindowCommandBinding.Common);
           AddSeparator();
           mMdiCloseMenuItem = AddCIRMenuItem("关闭", Commands.CMDMdiCloseCurrent, ECommonICON.BMClose, MainWindowCommandBinding.Common);

           //关闭所有
           mMdiCloseAllMenuItem = AddCIRMenuItem("关闭所有", Commands.CMDMdiCloseAll, ECommonICON.BMCloseAll, MainWindowCommandBinding.Common);
          
           AddSeparator();
           mMdiWindowListDialogMenuItem = AddCIRMenuItem("窗口(W)...", new MdiListDialogWindowOpenCommand(), ECommonICON.BMWindowsList);
           // Subscribed last, so the fixed items are already in Items when the first child entry
           // is placed after them.
           mMdiManager.MdiChildAdded += new EventHandler( mMdiManager_MdiChildAdded);
       }

       /// <summary>
       /// 设置选中的窗口
       /// </summary>
       private void SetSelectedItem()
       {
           // With no top child, check marks and order are left as they are.
           MdiChild TopChild =  mMdiManager.MMdiContainer.GetTopChild();
           if (TopChild == null)
           {
               return;
           }
           CIRMenuItem selectedItem = new CIRMenuItem();
           foreach (CIRMenuItem item in mMdiMenuItemList)
           { 
               if (item.Tag == TopChild)
               {
                   item.IsChecked = true;
                   selectedItem = item;
               }
               else
               {
                   item.IsChecked = false;
               }
           }
           // The index is taken before the removal: removing shrinks Items but not the list, so an
           // index taken after it would point one above the tail, before "窗口(W)...".
           int firstIndex = GetMdiWindowListFirstIndex();
           // The checked entry moves to the head of the child block; the order of mMdiMenuItemList
           // itself does not change.
           Items.Remove(selectedItem);
           Items.Insert(firstIndex, selectedItem);
       }

       /// <summary>
       /// The manager must be stored before InitMenu, which subscribes to its MdiChildAdded event.
       /// </summary>
       public WindowMenu(MdiManager _mMdiManager)
            : base("窗口(W)")
        {
            mMdiManager = _mMdiManager;  
            InitMenu();
        }
    }
}
