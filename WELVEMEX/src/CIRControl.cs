/*
 * Builds a tree view item whose header is a three-column grid with a checkbox, a 16x16 icon and a
 * text label. The first two columns start at zero width and appear only when the constructors or
 * the IsShowICON and IsShowCheckBox setters widen them. InitLayout must run first in every
 * constructor, because all property setters write into the controls it creates. Clicking the
 * header raises MyMouseLeftButtonDown between two CIRApplication.SetWait calls, checkbox clicks
 * are passed on as CheckClick, and expand and collapse swap the icon between expandSource and
 * normalSource.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using CIRPub;
using CIRData;
using CIRResources;
using System.Windows.Media.Effects;
namespace WELVEMEX
{
    /// <summary>
    /// 自定义的TreeViewItem项。
    /// </summary>
    public class CIRTreeViewItem : TreeViewItem,IDisposable
    {
        /// <summary>
        /// InitLayout replaces this instance, so the field always ends up holding the grid that is
        /// used as Header.
        /// </summary>
        Grid mGrid = new Grid();
        TextBlock headerText;
        Image icon;
        /// <summary>
        /// These column objects are added to the grid in InitLayout and later resized in place; a
        /// zero width makes the checkbox or icon take no space.
        /// </summary>
        ColumnDefinition colICON = new ColumnDefinition() { Width = new GridLength(0) };
        ColumnDefinition colCheckBox = new ColumnDefinition() { Width = new GridLength(0) };
        ColumnDefinition colLabel = new ColumnDefinition();
        CIRCheckBox mCIRCheckBox;
        /// <summary>
        /// expandSource is set only by the three-argument constructor; normalSource tracks the
        /// latest ICONSource so that Collapsed can restore it.
        /// </summary>
        ImageSource expandSource;
        ImageSource normalSource;
        /// <summary>
        /// Write-only; the image becomes both the current icon and the collapsed-state icon, so
        /// InitLayout must already have created icon.
        /// </summary>
        public ImageSource ICONSource
        {
            set
            {
                icon.Source = value;
                normalSource = value;
            }
        }
        private void panel_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (MyMouseLeftButtonDown != null)
            {
                // Wait state is switched on around the subscribers' call, with the header grid as
                // sender; with no subscribers nothing is toggled.
                CIRApplication.SetWait(true, sender);
                MyMouseLeftButtonDown(this, EventArgs.Empty);
                CIRApplication.SetWait(false, sender);
            }
        }
        public event EventHandler MyMouseLeftButtonDown;

        private void CIRTreeViewItem_Collapsed(object sender, RoutedEventArgs e)
        {
            // Expanded and Collapsed bubble up from nested items, so without this check expanding
            // a child would also swap this item's icon.
            if (sender != e.Source)
                return;
            if (normalSource != null)
                icon.Source = normalSource;
        }

        private void CIRTreeViewItem_Expanded(object sender, RoutedEventArgs e)
        {
            if (sender != e.Source)
                return;
            // With no expand image, as in the first two constructors, the icon stays unchanged on
            // expand.
            if (expandSource != null)
                icon.Source = expandSource;
        }
        /// <summary>
        ///初始化控件，加载TreeViewItemStyle样式。实现三列布局左边给复选框和图例
        /// </summary>
        private void InitLayout()
        {
            // During construction the item has no parent, so the style key must be found in the
            // item's own, application or theme resources, or FindResource throws.
            this.Style = this.FindResource("TreeViewItemStyle") as Style;
            mGrid = new Grid();
            this.Header = mGrid;

            // The order of adding sets the column indexes 0 checkbox, 1 icon and 2 label, matching
            // the Grid.SetColumn calls below; colLabel keeps the default star width and fills the
            // rest.
            mGrid.ColumnDefinitions.Add(colCheckBox);
            mGrid.ColumnDefinitions.Add(colICON);
            mGrid.ColumnDefinitions.Add(colLabel);
            //增加CheckBox
            mCIRCheckBox = new CIRCheckBox();
            mCIRCheckBox.VerticalAlignment = VerticalAlignment.Center;
            mGrid.Children.Add(mCIRCheckBox);
            Grid.SetColumn(mCIRCheckBox, 0);
            //增加ICON
            icon = new Image();
            icon.Width = 16;
            icon.Height = 16;
            mGrid.Children.Add(icon);
            Grid.SetColumn(icon, 1);
            //增加lable
            headerText = new TextBlock();
            headerText.Padding = new Thickness(2);
            headerText.FontFamily = new FontFamily("宋体");
            mGrid.Children.Add(headerText);
            Grid.SetColumn(headerText, 2);
            // Hooked on the header grid, so only presses inside the header content raise
            // MyMouseLeftButtonDown.
            mGrid.MouseLeftButtonDown += new MouseButtonEventHandler(panel_MouseLeftButtonDown);
            Expanded += new RoutedEventHandler(CIRTreeViewItem_Expanded);
            Collapsed += new RoutedEventHandler(CIRTreeViewItem_Collapsed);
        }

        #region Public API
        public CIRTreeViewItem(ImageSource source, string title)
        {
            InitLayout();
            ICONSource = source;
            Title = title;
            IsShowICON = true;
        }
        /// <summary>
        /// This overload never shows the icon column, whatever the source; the checkbox column
        /// appears only when isShowCheckBox is true.
        /// </summary>
        public CIRTreeViewItem(ImageSource source, string title,bool isShowCheckBox)
        {
            InitLayout();
            ICONSource = source;
            Title = title;
            IsShowICON = false;
            IsShowCheckBox = isShowCheckBox;
        }
        public CIRTreeViewItem(ImageSource source, ImageSource exSource, string title)
        {
            InitLayout();
            // The item starts with source shown, and Expanded switches to exSource.
            expandSource = exSource;
            ICONSource = source;
            Title = title;
            IsShowICON = true;
        }
        #endregion
        /// <summary>
        /// 菜单标题
        /// </summary>
        public string Title
        {
            get { return headerText.Text; }
            set
            {
                // A leading space is added, and the getter returns it too: Title = "Pump" gives
                // Text and ToolTip " Pump".
                headerText.Text = " "+value;
                this.ToolTip = headerText.Text;
            }
        }
        public TextBlock MTextBlock
        {
            get { return headerText;}
            set { headerText = value; }
        }

        /// <summary>
        /// 是显示ICON，（true：占位24px，false：不占位）
        /// </summary>
        public bool IsShowICON
        {
            set
            {
                if (value == true)
                    colICON.Width = new GridLength(24, GridUnitType.Pixel);
                else
                    colICON.Width = new GridLength(0, GridUnitType.Pixel);
            }
        }
        public bool IsShowCheckBox
        {
            set
            {
                if (value == true)
                {
                    // CheckClick forwarding is wired only in this branch, so the event fires only
                    // after IsShowCheckBox has been set to true.
                    colCheckBox.Width = new GridLength(14, GridUnitType.Pixel);
                    if (mCIRCheckBox != null)
                        mCIRCheckBox.Click += (sender, e) =>
                        {
                            if (CheckClick != null)
                                CheckClick(this, EventArgs.Empty);
                        };
                }
                else
                    colCheckBox.Width = new GridLength(0, GridUnitType.Pixel);
            }
        }
        
        public bool? IsChecked
        {
            // Nullable because IsTreeState can make the checkbox three-state, where null is the
            // indeterminate value.
            get {
                if (mCIRCheckBox != null)
                    return mCIRCheckBox.IsChecked;
                else
                    return false;
                }
            set
            {
                if (mCIRCheckBox != null)
                    mCIRCheckBox.IsChecked = value;
            }
        }

        public bool IsTreeState
        {
            set
            {
                if(mCIRCheckBox!=null)
                    mCIRCheckBox.IsThreeState = value;
            }
        }
        public event EventHandler CheckClick;

        #region IDisposable 成员

        public void Dispose()
        {
            // Afterwards headerText is null, so Title must not be read or set once the item is
            // disposed.
            if (mGrid != null)
                mGrid.Children.Clear();
            if (icon != null)
                icon.Source = null;
            headerText = null;
            mGrid = null;
        }

        #endregion
    }


    /// <summary>
    /// LeanValueTran
    /// </summary>
    public class LeanValueTran
    {
        /// <summary>
        /// 任务
        /// </summary>
        public CData_Job Job { get; set; }
        /// <summary>
        /// Lean信息
        /// </summary>
        public string LeanInfo { get; set; }
    }
}
