/*
 * Keeps a history of pages in a doubly linked list and shows one of them at a time as this grid's
 * only child. AddPage places a new page after the current one in the list and makes it current.
 * GoBack, GoForward and GoHome move to the neighbouring or head node. Every page switch goes
 * through CurrPage, which is what changes the visible child.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using CIRPub;

namespace WPF.MDI
{
    public class CIRPageFrame : Grid
    {
        /// <summary>
        /// 页面列表
        /// </summary>
        Dublist<MoniWindowBase> mWindowDubList = new Dublist<MoniWindowBase>();
        /// <summary>
        /// 页面列表
        /// </summary>
        public Dublist<MoniWindowBase> MWindowDubList
        {
            get { return mWindowDubList; }
        }
        /// <summary>
        /// 当前页面
        /// </summary>
        MoniWindowBase mCurrWindows = null;
        /// <summary>
        /// 当前页面
        /// </summary>
        public MoniWindowBase CurrPage
        {
            get { return mCurrWindows; }
            set
            {
                // Only pages found in the list are accepted. Any other value is ignored silently,
                // so a page must be added with AddPage before it can be shown.
                if (mWindowDubList.Index(value) >= 0)
                {
                    if (mCurrWindows == value || value == null)
                    {
                        return;
                    }
                    mCurrWindows = value;
                    // Clearing before adding keeps exactly one page in the grid, so the last page
                    // shown is the current page.
                    this.Children.Clear();
                    this.Children.Add(mCurrWindows);
                }
            }
        }
        /// <summary>
        /// 加载页面
        /// </summary>
        public MoniWindowBase AddPage(MoniWindowBase control)
        {
            // With no current page yet, the history starts over and the new page becomes its head.
            if (mCurrWindows == null)
            {
                mWindowDubList.Clear();
                mWindowDubList.AddHead(control);
            }
            else
            {
                DubListNode<MoniWindowBase> node = mWindowDubList.GetNodeByData(mCurrWindows);
                if (node == null)
                {
                    // If the current page is not in the list, the page is not added and null is
                    // returned.
                    return null;
                }
                if (node.next == null)
                {
                    mWindowDubList.AddTail(control);
                }
                else
                {
                    // RemovFrom gets the node after the current page, then the new page goes at
                    // the tail, as when a new page is opened after going back.
                    mWindowDubList.RemovFrom(node.next);
                    mWindowDubList.AddTail(control);
                }
            }
            // The control is in the list at this point, so the setter accepts it and shows it.
            CurrPage = control;
            return control;
        }
        /// <summary>
        /// 上一页
        /// </summary>
        public void GoBack()
        {
            // The current page's node is found by its position: Index gives the position and
            // IndexOf gives the node at that position.
            DubListNode<MoniWindowBase> node = mWindowDubList.IndexOf(mWindowDubList.Index(mCurrWindows));
            if (node == null)
            {
                return;
            }
            if (node.prev != null)
            {
                CurrPage = node.prev.data;
            }
        }
        /// <summary>
        /// 下一页
        /// </summary>
        public void GoForward()
        {
            DubListNode<MoniWindowBase> node = mWindowDubList.IndexOf(mWindowDubList.Index(mCurrWindows));
            if (node == null)
            {
                return;
            }
            if (node.next != null)
            {
                CurrPage = node.next.data;
            }
        }
        /// <summary>
        /// 第一页
        /// </summary>
        public void GoHome()
        {

            if (mWindowDubList.head != null)
            {
                CurrPage = mWindowDubList.head.data;
            }
        }
    }
}
