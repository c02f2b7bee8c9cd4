/*
 * A list entry that stands for one MDI child window and shows an icon and the child's title. Its
 * context menu offers close, window-state and arrangement actions. The close and arrangement
 * actions go to Global.MainForm.MMdiManager and do not pass this item's child. The maximize,
 * minimize and restore actions set this child's WindowState directly. The title stays in sync
 * through TitleChanged and PageChanged, but only when the child is a CIRMdiChild.
 * WindowStateChange re-enables the menu items that fit the child's current state. SetSelectedStyle
 * and SetNotSelectedStyle only swap the icon.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using WPF.MDI;
using WELVEMEX;
using CIRResources;
using static CIRResources.SImageManager;

namespace Monitor.UI
{
    public class MDIChildListItem : WELVEMEX.CIRListBoxItem
    {
        /// <summary>
        /// The child this item represents, set once in the constructor.
        /// </summary>
        private WPF.MDI.MdiChild mMdiChild;
        private WELVEMEX.CIRContextMenu menu;
        private WELVEMEX.CIRMenuItem mCIRMenuItemClose;
        private WELVEMEX.CIRMenuItem mCIRMenuItemMax;
        private WELVEMEX.CIRMenuItem mCIRMenuItemMin;
        private WELVEMEX.CIRMenuItem mCIRMenuItemRestore;

        /// <summary>
        /// Created at field initialization so that MText can be used in the constructor.
        /// </summary>
        private TextBlock mTextBlock = new TextBlock();

        /// <summary>
        /// Its Source is swapped between the selected and not-selected icons.
        /// </summary>
        private System.Windows.Controls.Image mImage;

        public WPF.MDI.MdiChild MMdiChild
        {
            get { return this.mMdiChild; }
        }

        /// <summary>
        /// 获取页签右键菜单
        /// </summary>
        public WELVEMEX.CIRContextMenu CurrMDIMenu
        {
            get { return menu; }
        }

        Grid myGrid;
        
        public MDIChildListItem(WPF.MDI.MdiChild mdichild)
        {
            mMdiChild = mdichild;
            this.Height = 24;
            myGrid = new Grid();
            // Column 0 is a fixed 25 pixels for the icon, and column 1 takes the remaining width
            // for the title.
            myGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(25) });     //0  Image列
            myGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(40, GridUnitType.Star) });       //1  文字

            mImage = new System.Windows.Controls.Image();
            mImage.Height = 16;
            mImage.Width = 16;
            // New items start with the selected icon.
            mImage.Source = ImageManager.CommonICON(ECommonICON.WindowsListSelected).Source;
            mImage.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            mImage.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            mImage.SetValue(Grid.ColumnProperty, 0);
            myGrid.Children.Add(mImage);


            mTextBlock.SetValue(Grid.ColumnProperty, 1);
            mTextBlock.Padding = new Thickness(0);
            mTextBlock.Margin = new Thickness(8, 0, 4, 0);
            mTextBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            mTextBlock.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            // Long titles are cut with an ellipsis, and the full title stays available through the
            // tooltip set in MText.
            mTextBlock.TextTrimming = TextTrimming.CharacterEllipsis;
            mTextBlock.TextWrapping = TextWrapping.NoWrap;
            mTextBlock.TextAlignment = TextAlignment.Left;
            mTextBlock.FontSize = 11;
            
            myGrid.Children.Add(mTextBlock);
            this.MText = mMdiChild.Title;
            this.Content = myGrid;
            // The menu items must exist before WindowStateChange is subscribed, because
            // SetMenuItemIsEnable uses them.
            InitMenu();
            mMdiChild.WindowStateChange += new EventHandler(mMdiChild_WindowStateChange);
            // Other MdiChild types keep the title they had when this item was created.
            if (mdichild is CIRMdiChild)
            {
                (mdichild as CIRMdiChild).TitleChanged += new EventHandler(mMdiChild_TitleChanged);
                (mdichild as CIRMdiChild).PageChanged += new EventHandler(mMdiChild_PageChanged);
            }
        }

        /// <summary>
        /// Write-only. It also sets the tooltip, so a title trimmed on screen can still be read in
        /// full.
        /// </summary>
        private string MText
        {
            set
            {
                mTextBlock.Text = value;
                this.ToolTip = mTextBlock.Text;
            }

        }

        /// <summary>
        /// Page and title changes both refresh the text from the child's current Title.
        /// </summary>
        void mMdiChild_PageChanged(object sender, EventArgs e)
        {
            MText = mMdiChild.Title;
        }

        void mMdiChild_TitleChanged(object sender, EventArgs e)
        {
            MText = mMdiChild.Title;
        }

        private void mCIRMenuItemRestore_Click(object sender, RoutedEventArgs e)
        {
            this.mMdiChild.WindowState = System.Windows.WindowState.Normal;
        }

        private void mCIRMenuItemMin_Click(object sender, RoutedEventArgs e)
        {
            this.mMdiChild.WindowState = System.Windows.WindowState.Minimized;
        }

        private void mCIRMenuItemMax_Click(object sender, RoutedEventArgs e)
        {
            this.mMdiChild.WindowState = System.Windows.WindowState.Maximized;
        }

        /// <summary>
        /// Closes whatever the manager treats as current, which is not necessarily this item's
        /// child.
        /// </summary>
        private void mCIRMenuItemClose_Click(object sender, RoutedEventArgs e)
        {
            Global.MainForm.MMdiManager.CloseCurrent();
        }

        /// <summary>
        /// Keeps the manager's current child open and closes all others.
        /// </summary>
        private void closeotheritem_Click(object sender, RoutedEventArgs e)
        {
            Global.MainForm.MMdiManager.CloseOtherAll();
        }

        private void closeallitem_Click(object sender, RoutedEventArgs e)
        {
            Global.MainForm.MMdiManager.AllClose();
        }

        private void itemCascade_Click(object sender, RoutedEventArgs e)
        {
            Global.MainForm.MMdiManager.Cascade();
        }
        private void itemVertical_Click(object sender, RoutedEventArgs e)
        {
            Global.MainForm.MMdiManager.Vertical();
        }

        private void itemHorizontal_Click(object sender, RoutedEventArgs e)
        {
            Global.MainForm.MMdiManager.Horizontal();
        }

        /// <summary>
        /// Fires after the child's state changes, so the enabled menu items follow every change.
        /// </summary>
        private void mMdiChild_WindowStateChange(object sender, EventArgs e)
        {
            SetMenuItemIsEnable();
        }

        /// <summary>
        /// 根据不同的窗体状态设置菜单栏的可用项
        /// </summary>
        private void SetMenuItemIsEnable()
        {
            if (this.mMdiChild.WindowState == System.Windows.WindowState.Maximized)
            {
                mCIRMenuItemRestore.IsEnabled = true;
                mCIRMenuItemMin.IsEnabled = true;
                mCIRMenuItemMax.IsEnabled = false;
            }
            else if (this.mMdiChild.WindowState == System.Windows.WindowState.Minimized)
            {
                mCIRMenuItemRestore.IsEnabled = true;
                mCIRMenuItemMin.IsEnabled = false;
                mCIRMenuItemMax.IsEnabled = true;
            }
            else if (this.mMdiChild.WindowState == System.Windows.WindowState.Normal)
            {
                mCIRMenuItemRestore.IsEnabled = false;
                mCIRMenuItemMin.IsEnabled = true;
                mCIRMenuItemMax.IsEnabled = true;
            }
        }

        #region init
        private void InitMenu()
        {
            // Called once from the constructor. The menu is exposed through CurrMDIMenu.
            menu = new CIRContextMenu();
            
            this.ContextMenu = menu;
            mCIRMenuItemClose = new WELVEMEX.CIRMenuItem("关闭当前项", null, global::CIRResources.ECommonICON.BMClose);
            this.menu.Items.Add(mCIRMenuItemClose);
            mCIRMenuItemClose.Click += new RoutedEventHandler(mCIRMenuItemClose_Click);
            
            this.menu.Items.Add(new CIRMenuSplider());

            CIRMenuItem closeallitem = new CIRMenuItem("关闭所有",null,global::CIRResources.ECommonICON.BMCloseAll);
            this.menu.Items.Add(closeallitem);
            closeallitem.Click += new RoutedEventHandler(closeallitem_Click);

            // This item has no icon.
            CIRMenuItem closeotheritem = new CIRMenuItem("除此之外全部关闭");
            this.menu.Items.Add(closeotheritem);
            closeotheritem.Click += new RoutedEventHandler(closeotheritem_Click);

            this.menu.Items.Add(new CIRMenuSplider());

            //最大化
            mCIRMenuItemMax = new CIRMenuItem("最大化");
            this.menu.Items.Add(mCIRMenuItemMax);
            mCIRMenuItemMax.Click += new RoutedEventHandler(mCIRMenuItemMax_Click);

            //最小化
            mCIRMenuItemMin = new CIRMenuItem("最小化");
            this.menu.Items.Add(mCIRMenuItemMin);
            mCIRMenuItemMin.Click += new RoutedEventHandler(mCIRMenuItemMin_Click);

            //还原
            mCIRMenuItemRestore = new CIRMenuItem("还原");
            this.menu.Items.Add(mCIRMenuItemRestore);
            mCIRMenuItemRestore.Click += new RoutedEventHandler(mCIRMenuItemRestore_Click);

            this.menu.Items.Add(new CIRMenuSplider());

            CIRMenuItem itemHorizontal = new CIRMenuItem("横向排列", null, global::CIRResources.ECommonICON.BMMdiHorizontal);
            this.menu.Items.Add(itemHorizontal);
            itemHorizontal.Click += new RoutedEventHandler(itemHorizontal_Click);

            CIRMenuItem itemVertical = new CIRMenuItem("纵向排列", null, global::CIRResources.ECommonICON.BMMdiVertical);
            this.menu.Items.Add(itemVertical);
            itemVertical.Click += new RoutedEventHandler(itemVertical_Click);

            CIRMenuItem itemCascade = new CIRMenuItem("窗口层叠", null, global::CIRResources.ECommonICON.BMMdiCascade);
            this.menu.Items.Add(itemCascade);
            itemCascade.Click += new RoutedEventHandler(itemCascade_Click);
            
            
            // Sets the initial enabled states from the child's state at creation.
            this.SetMenuItemIsEnable();
        }
        #endregion

        #region change image show
        /// <summary>
        /// 设置选中style
        /// </summary>
        public void SetSelectedStyle()
        {
            this.mImage.Source = ImageManager.CommonICON(ECommonICON.WindowsListSelected).Source;
        }
        /// <summary>
        /// 设置为未选中style
        /// </summary>
        public void SetNotSelectedStyle()
        {
            // Only the icon changes; the text and menu are left as they are.
            this.mImage.Source = ImageManager.CommonICON(ECommonICON.WindowsListNotSelected).Source;
        }
        #endregion
    }
}
