// Stand-in for AvalonDock written from this repo's callers (Designer): it is not the original
// library. Lays out panes side by side or one above the other, with splitters between them.
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace AvalonDock
{
    /// <summary>
    /// Puts its children in a row (Horizontal) or a column (Vertical) with a splitter between each
    /// two. The child that holds the document pane takes the room left over; the others start at a
    /// fixed size (or share the room equally when none holds documents). A child that is collapsed
    /// (a pane with nothing shown) gives up its room, and a panel whose children are all collapsed
    /// collapses itself.
    /// </summary>
    public class ResizingPanel : Grid
    {
        public static readonly DependencyProperty OrientationProperty = DependencyProperty.Register(
            "Orientation", typeof(Orientation), typeof(ResizingPanel),
            new FrameworkPropertyMetadata(Orientation.Horizontal, OnOrientationChanged));

        private const double SideWidth = 240;
        private const double SideHeight = 180;
        private const double SplitterSize = 4;

        private readonly List<UIElement> mItems = new List<UIElement>();
        private readonly List<GridSplitter> mSplitters = new List<GridSplitter>();
        private readonly List<GridLength> mSizes = new List<GridLength>();

        public Orientation Orientation
        {
            get { return (Orientation)GetValue(OrientationProperty); }
            set { SetValue(OrientationProperty, value); }
        }

        private static void OnOrientationChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ResizingPanel panel = (ResizingPanel)d;
            if (panel.IsInitialized)
            {
                panel.Build();
            }
        }

        protected override void OnInitialized(System.EventArgs e)
        {
            base.OnInitialized(e);
            Build();
        }

        private bool Horizontal
        {
            get { return Orientation == Orientation.Horizontal; }
        }

        private static bool HoldsDocuments(DependencyObject element)
        {
            if (element is DocumentPane)
            {
                return true;
            }
            foreach (object child in LogicalTreeHelper.GetChildren(element))
            {
                DependencyObject d = child as DependencyObject;
                if (d != null && HoldsDocuments(d))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Sets up one row or column per child, with splitters in between.
        /// </summary>
        private void Build()
        {
            foreach (GridSplitter splitter in mSplitters)
            {
                Children.Remove(splitter);
            }
            mSplitters.Clear();
            mItems.Clear();
            mSizes.Clear();
            ColumnDefinitions.Clear();
            RowDefinitions.Clear();
            foreach (UIElement child in Children)
            {
                mItems.Add(child);
            }

            bool anyDocuments = false;
            foreach (UIElement item in mItems)
            {
                anyDocuments |= HoldsDocuments(item);
            }

            for (int i = 0; i < mItems.Count; i++)
            {
                GridLength size = (!anyDocuments || HoldsDocuments(mItems[i]))
                    ? new GridLength(1, GridUnitType.Star)
                    : new GridLength(Horizontal ? SideWidth : SideHeight);
                mSizes.Add(size);
                AddDefinition(size);
                SetPlace(mItems[i], 2 * i);

                if (i < mItems.Count - 1)
                {
                    AddDefinition(GridLength.Auto);
                    GridSplitter splitter = new GridSplitter();
                    splitter.ResizeBehavior = GridResizeBehavior.PreviousAndNext;
                    if (Horizontal)
                    {
                        splitter.Width = SplitterSize;
                        splitter.HorizontalAlignment = HorizontalAlignment.Stretch;
                        splitter.ResizeDirection = GridResizeDirection.Columns;
                    }
                    else
                    {
                        splitter.Height = SplitterSize;
                        splitter.VerticalAlignment = VerticalAlignment.Stretch;
                        splitter.ResizeDirection = GridResizeDirection.Rows;
                    }
                    SetPlace(splitter, 2 * i + 1);
                    mSplitters.Add(splitter);
                    Children.Add(splitter);
                }
            }
            UpdateChildren();
        }

        private void AddDefinition(GridLength size)
        {
            if (Horizontal)
            {
                ColumnDefinitions.Add(new ColumnDefinition { Width = size });
            }
            else
            {
                RowDefinitions.Add(new RowDefinition { Height = size });
            }
        }

        private void SetPlace(UIElement element, int index)
        {
            if (Horizontal)
            {
                Grid.SetColumn(element, index);
                Grid.SetRow(element, 0);
            }
            else
            {
                Grid.SetRow(element, index);
                Grid.SetColumn(element, 0);
            }
        }

        private GridLength GetSize(int index)
        {
            return Horizontal ? ColumnDefinitions[index].Width : RowDefinitions[index].Height;
        }

        private void SetSize(int index, GridLength size)
        {
            if (Horizontal)
            {
                ColumnDefinitions[index].Width = size;
            }
            else
            {
                RowDefinitions[index].Height = size;
            }
        }

        /// <summary>
        /// Gives collapsed children no room (remembering the size they had), shows a splitter only
        /// between a shown child and a shown one after it, and collapses the panel when nothing in
        /// it is shown. Called by the panes whenever they show or hide.
        /// </summary>
        internal void UpdateChildren()
        {
            if (mItems.Count == 0)
            {
                return;
            }
            bool anyShown = false;
            for (int i = 0; i < mItems.Count; i++)
            {
                bool shown = mItems[i].Visibility != Visibility.Collapsed;
                anyShown |= shown;
                GridLength size = GetSize(2 * i);
                if (!shown && !(size.IsAbsolute && size.Value == 0))
                {
                    mSizes[i] = size;
                    SetSize(2 * i, new GridLength(0));
                }
                else if (shown && size.IsAbsolute && size.Value == 0)
                {
                    SetSize(2 * i, mSizes[i]);
                }
            }
            for (int i = 0; i < mSplitters.Count; i++)
            {
                bool after = false;
                for (int j = i + 1; j < mItems.Count; j++)
                {
                    after |= mItems[j].Visibility != Visibility.Collapsed;
                }
                bool shown = mItems[i].Visibility != Visibility.Collapsed && after;
                mSplitters[i].Visibility = shown ? Visibility.Visible : Visibility.Collapsed;
            }
            SetShown(this, anyShown);
        }

        /// <summary>
        /// Shows or collapses a pane or panel; when that changes anything, the panel that holds it
        /// lays out its children anew.
        /// </summary>
        internal static void SetShown(FrameworkElement element, bool shown)
        {
            Visibility visibility = shown ? Visibility.Visible : Visibility.Collapsed;
            if (element.Visibility != visibility)
            {
                element.Visibility = visibility;
                ResizingPanel parent = element.Parent as ResizingPanel;
                if (parent != null)
                {
                    parent.UpdateChildren();
                }
            }
        }
    }
}
