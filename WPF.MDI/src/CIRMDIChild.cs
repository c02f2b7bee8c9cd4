/*
 * Hosts a chain of monitoring pages in one MDI child window, with back, forward, home-menu,
 * refresh and auto-refresh buttons on each page wired back to this window. Pages come in through
 * NewPage, and every navigation path (page buttons, menu items, the public Go methods) ends in
 * OnPageChanged, which resyncs the window title, the button enable states, the shared navigation
 * menu and the auto-refresh toggle. A five-second DispatcherTimer, started at construction,
 * refreshes whichever page is current, and the auto-refresh button stops and restarts it.
 */
using CIRData;
using CIRPub;
using CIRResources;
using WELVEMEX;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
namespace WPF.MDI
{
	public class CIRMdiChild : MdiChild
	{
		private CIRPageFrame frame = new CIRPageFrame();
		private DispatcherTimer mTimer;
		/// <summary>
		/// Starts true because the constructor starts the timer; MBtnAutoMoni_Click flips it
		/// together with the timer.
		/// </summary>
		private bool mIsAutoMoni = true;
		/// <summary>
		/// One menu instance shared by every page's home button and rebuilt on each page change.
		/// </summary>
		private CIRContextMenu menu = new CIRContextMenu();
		public event EventHandler PageChanged;
		public event EventHandler TitleChanged;
		public CIRMdiChild()
		{
			base.Width = 1000.0;
			base.Height = 600.0;
			this.Content = this.frame;
			this.mTimer = new DispatcherTimer();
			this.mTimer.Interval = new TimeSpan(0, 0, 5);
			this.mTimer.Tick += new EventHandler(this.mTimer_Tick);
			this.StartTimer();
		}
		/// <summary>
		/// Sets back and forward from the current page's place in the frame's list: at the head
		/// back is off, at the tail forward is off, and with a single page both are off; with three
		/// pages and the middle one current, both are on.
		/// </summary>
		private void SetButEnable()
		{
			if (this.frame.CurrPage == this.frame.MWindowDubList.head.data)
			{
				this.frame.CurrPage.MBtnBackPage.IsEnabled = false;
				if (this.frame.MWindowDubList.count == 1)
				{
					this.frame.CurrPage.MBtnForwardPage.IsEnabled = false;
				}
				else
				{
					this.frame.CurrPage.MBtnForwardPage.IsEnabled = true;
				}
			}
			else
			{
				if (this.frame.CurrPage == this.frame.MWindowDubList.tail.data)
				{
					this.frame.CurrPage.MBtnForwardPage.IsEnabled = false;
					if (this.frame.MWindowDubList.count == 1)
					{
						this.frame.CurrPage.MBtnBackPage.IsEnabled = false;
					}
					else
					{
						this.frame.CurrPage.MBtnBackPage.IsEnabled = true;
					}
				}
				else
				{
					this.frame.CurrPage.MBtnBackPage.IsEnabled = true;
					this.frame.CurrPage.MBtnForwardPage.IsEnabled = true;
				}
			}
		}
		private void SetNavigateMenu()
		{
			// Cleared and rebuilt from the list head each time, so items follow list order and
			// only the current page is checked; each item's Tag keeps its page for item_Click.
			this.menu.Items.Clear();
			DubListNode<MoniWindowBase> dubListNode = this.frame.MWindowDubList.head;
			while (dubListNode != null)
			{
				CIRMenuItem cIRMenuItem = new CIRMenuItem(dubListNode.data.Title);
				this.menu.Items.Add(cIRMenuItem);
				if (dubListNode.data == this.frame.CurrPage)
				{
					cIRMenuItem.IsChecked = true;
				}
				cIRMenuItem.Tag = dubListNode.data;
				cIRMenuItem.Click += new RoutedEventHandler(this.item_Click);
				dubListNode = dubListNode.next;
			}
		}
		private void item_Click(object sender, RoutedEventArgs e)
		{
			if (sender is CIRMenuItem)
			{
				MoniWindowBase moniWindowBase = (sender as CIRMenuItem).Tag as MoniWindowBase;
				// Choosing the page already shown does nothing.
				if (moniWindowBase != null && moniWindowBase != this.frame.CurrPage)
				{
					this.frame.CurrPage = moniWindowBase;
					this.OnPageChanged();
				}
			}
		}
		private void OnPageChanged()
		{
			if (this.frame.CurrPage != null)
			{
				if (this.PageChanged != null)
				{
					base.Title = this.frame.CurrPage.Title;
					this.PageChanged(this, EventArgs.Empty);
				}
				this.SetButEnable();
				this.SetNavigateMenu();
				// Each page has its own toggle button, so the shared flag is pushed onto whichever
				// page becomes current.
				this.frame.CurrPage.MBtnAutoMoni.IsSelect = this.mIsAutoMoni;
			}
		}
		public void NewPage(MoniWindowBase moniwin)
		{
			this.frame.AddPage(moniwin);
			this.OnPageChanged();
			// Handlers attach to each added page's own buttons, so every page drives this same
			// window.
			moniwin.MBtnBackPage.Click += new EventHandler(this.MBtnBackPage_Click);
			moniwin.MBtnForwardPage.Click += new EventHandler(this.MBtnForwardPage_Click);
			moniwin.MBtnHomePage.Menu = this.menu;
			moniwin.MBtnHomePage.Click += new EventHandler(this.MBtnHomePage_Click);
			moniwin.MBtnAutoMoni.Click += new EventHandler(this.MBtnAutoMoni_Click);
			moniwin.MBtnMoniRefresh.Click += new EventHandler(this.MBtnMoniRefresh_Click);
			moniwin.TitleChanged += new EventHandler(this.moniwin_TitleChanged);
		}
		private void moniwin_TitleChanged(object sender, EventArgs e)
		{
			// Titles are read from the current page, not the sender, so a change on a hidden page
			// only reapplies the current title.
			if (this.frame.CurrPage != null)
			{
				base.Title = this.frame.CurrPage.Title;
				for (int i = 0; i < this.menu.Items.Count; i++)
				{
					if (this.menu.Items[i] is CIRMenuItem)
					{
						CIRMenuItem cIRMenuItem = this.menu.Items[i] as CIRMenuItem;
						if (cIRMenuItem.Tag == this.frame.CurrPage)
						{
							cIRMenuItem.ItemHeader = this.frame.CurrPage.Title;
							break;
						}
					}
				}
				if (this.TitleChanged != null)
				{
					this.TitleChanged(this, EventArgs.Empty);
				}
			}
		}
		private void MBtnHomePage_Click(object sender, EventArgs e)
		{
			this.GoHome();
		}
		private void MBtnForwardPage_Click(object sender, EventArgs e)
		{
			this.GoForward();
		}
		private void MBtnBackPage_Click(object sender, EventArgs e)
		{
			this.GoBack();
		}
		private void MBtnMoniRefresh_Click(object sender, EventArgs e)
		{
			if (this.frame.CurrPage != null)
			{
				this.frame.CurrPage.Refresh();
			}
		}
		private void MBtnAutoMoni_Click(object sender, EventArgs e)
		{
			// Without a current page the click leaves both the flag and the timer unchanged.
			if (this.frame.CurrPage != null)
			{
				this.mIsAutoMoni = !this.mIsAutoMoni;
				if (this.mIsAutoMoni)
				{
					this.StartTimer();
				}
				else
				{
					this.StopTimer();
				}
			}
		}
		public void GoForward()
		{
			this.frame.GoForward();
			this.OnPageChanged();
		}
		public void GoBack()
		{
			this.frame.GoBack();
			this.OnPageChanged();
		}
		public void GoHome()
		{
			this.frame.GoHome();
			this.OnPageChanged();
		}
		public MoniWindowBase GetCurrPage()
		{
			return this.frame.CurrPage;
		}
		public void StopTimer()
		{
			this.mTimer.Stop();
		}
		public void StartTimer()
		{
			this.mTimer.Start();
		}
		/// <summary>
		/// Runs every five seconds while the timer is on; with no current page the tick does
		/// nothing.
		/// </summary>
		private void mTimer_Tick(object sender, EventArgs e)
		{
			MoniWindowBase currPage = this.frame.CurrPage;
			if (currPage != null)
			{
				currPage.Refresh();
			}
		}
	}
}
