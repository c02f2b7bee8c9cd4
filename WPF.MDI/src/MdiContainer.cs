using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace WPF.MDI
{
    /// <summary>
    /// Hosts MdiChild windows on a canvas. Adding a child to Children shows it (cascaded from the
    /// top left) in front of the others; removing it takes it away. The child with the highest
    /// z-index is the top child. Maximized children fill the container and minimized ones line
    /// up along its bottom edge, also when the container is resized.
    /// </summary>
    public class MdiContainer : UserControl
    {
        private const double CascadeStep = 25;
        private const double MinimizedWidth = 160;
        private const double MinimizedHeight = 26;

        private ObservableCollection<MdiChild> mChildren = new ObservableCollection<MdiChild>();
        private Canvas mCanvas = new Canvas();
        private int mTopZIndex = 0;
        private MdiLayout mMdiLayout = MdiLayout.Cascade;
        private ThemeType mTheme = ThemeType.Expression;

        public ObservableCollection<MdiChild> Children
        {
            get { return mChildren; }
        }

        public ThemeType Theme
        {
            get { return mTheme; }
            set { mTheme = value; }
        }

        /// <summary>
        /// Setting it arranges the children that are not minimized: Cascade steps them down from
        /// the top left, Horizontal stacks them full-width one above the other, Vertical sets them
        /// full-height side by side. Maximized children are restored first.
        /// </summary>
        public MdiLayout MdiLayout
        {
            get { return mMdiLayout; }
            set
            {
                mMdiLayout = value;
                MdiChild[] children = mChildren.Where(c => c.WindowState != WindowState.Minimized)
                    .OrderBy(c => Panel.GetZIndex(c)).ToArray();
                double width = ActualWidth;
                double height = ActualHeight;
                for (int i = 0; i < children.Length; i++)
                {
                    MdiChild child = children[i];
                    child.WindowState = WindowState.Normal;
                    Rect bounds;
                    if (value == MdiLayout.Horizontal)
                    {
                        bounds = new Rect(0, i * height / children.Length, width, height / children.Length);
                    }
                    else if (value == MdiLayout.Vertical)
                    {
                        bounds = new Rect(i * width / children.Length, 0, width / children.Length, height);
                    }
                    else
                    {
                        double offset = i * CascadeStep;
                        bounds = new Rect(offset, offset, Math.Max(child.MinWidth, width * 2 / 3), Math.Max(child.MinHeight, height * 2 / 3));
                    }
                    child.NormalBounds = bounds;
                    PlaceNormal(child);
                }
            }
        }

        public MdiChild GetTopChild()
        {
            return mChildren.OrderByDescending(c => Panel.GetZIndex(c)).FirstOrDefault();
        }

        internal void BringToFront(MdiChild child)
        {
            if (GetTopChild() != child)
            {
                Panel.SetZIndex(child, ++mTopZIndex);
            }
        }

        /// <summary>
        /// Fits maximized children to the container and lines up minimized ones along the bottom;
        /// a child back in Normal state gets its saved bounds.
        /// </summary>
        internal void PlaceChildren()
        {
            int minimized = 0;
            foreach (MdiChild child in mChildren)
            {
                if (child.WindowState == WindowState.Maximized)
                {
                    Canvas.SetLeft(child, 0);
                    Canvas.SetTop(child, 0);
                    child.Width = ActualWidth;
                    child.Height = ActualHeight;
                }
                else if (child.WindowState == WindowState.Minimized)
                {
                    Canvas.SetLeft(child, minimized * MinimizedWidth);
                    Canvas.SetTop(child, Math.Max(0, ActualHeight - MinimizedHeight));
                    child.Width = MinimizedWidth;
                    child.Height = MinimizedHeight;
                    minimized++;
                }
                else if (!child.NormalBounds.IsEmpty)
                {
                    PlaceNormal(child);
                }
            }
        }

        private void PlaceNormal(MdiChild child)
        {
            Canvas.SetLeft(child, child.NormalBounds.X);
            Canvas.SetTop(child, child.NormalBounds.Y);
            child.Width = child.NormalBounds.Width;
            child.Height = child.NormalBounds.Height;
            child.NormalBounds = Rect.Empty;
        }

        private void Children_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (MdiChild child in e.OldItems)
                {
                    mCanvas.Children.Remove(child);
                    child.Container = null;
                }
            }
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                foreach (MdiChild child in mCanvas.Children.OfType<MdiChild>().ToArray())
                {
                    mCanvas.Children.Remove(child);
                    child.Container = null;
                }
            }
            if (e.NewItems != null)
            {
                foreach (MdiChild child in e.NewItems)
                {
                    child.Container = this;
                    double offset = (mChildren.Count - 1) % 10 * CascadeStep;
                    Canvas.SetLeft(child, offset);
                    Canvas.SetTop(child, offset);
                    mCanvas.Children.Add(child);
                    BringToFront(child);
                }
            }
            PlaceChildren();
        }

        public MdiContainer()
        {
            mCanvas.ClipToBounds = true;
            Content = mCanvas;
            mChildren.CollectionChanged += Children_CollectionChanged;
            SizeChanged += delegate { PlaceChildren(); };
        }
    }
}
