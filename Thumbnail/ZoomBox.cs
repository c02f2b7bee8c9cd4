/*
 * Shows a scaled picture of a ScrollViewer's content with a frame over the visible part. Assigning
 * ScrollViewer subscribes to its ScrollChanged; each scroll, and each width change of the box,
 * runs UpdateView, which paints the content through a VisualBrush onto a rectangle as wide as the
 * box and places the frame with ViewportTransform. mScale, computed in UpdateView, is then reused
 * by ScrollTo, so a click converts picture coordinates back to scroll offsets with the same
 * factor. Mouse down captures the mouse and scrolls, moves while captured keep scrolling, and
 * mouse up releases the capture.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Thumbnail.TransformCalculator;

namespace Thumbnail
{
    /// <summary>
    /// Overview of a ScrollViewer's content: a scaled picture of the whole content with a frame
    /// round the part now in view. Clicking or dragging in it scrolls the ScrollViewer there.
    /// The width is set by the user of the control; the height follows the content's proportions.
    /// </summary>
    public class ZoomBox : UserControl
    {
        private ScrollViewer mScrollViewer;
        private readonly Canvas mCanvas = new Canvas();
        private readonly Rectangle mPicture = new Rectangle();
        private readonly Rectangle mViewport = new Rectangle();
        private readonly VisualBrush mBrush = new VisualBrush();
        /// <summary>
        /// Picture pixels per content pixel from the last UpdateView; when it is 0, ScrollTo goes
        /// to offset (0, 0).
        /// </summary>
        private double mScale;

        public ZoomBox()
        {
            mBrush.Stretch = Stretch.Fill;
            // Absolute units make the Viewbox set in UpdateView a rectangle in content pixels;
            // with Fill the whole extent is stretched onto the picture.
            mBrush.ViewboxUnits = BrushMappingMode.Absolute;
            mPicture.Fill = mBrush;

            mViewport.Stroke = Brushes.Red;
            mViewport.StrokeThickness = 1;
            mViewport.Fill = new SolidColorBrush(Color.FromArgb(0x20, 0xFF, 0x00, 0x00));
            // The frame takes no mouse input, so presses over it are taken by the canvas.
            mViewport.IsHitTestVisible = false;

            mCanvas.Background = Brushes.White;
            // Any part of the frame lying outside the picture is cut off.
            mCanvas.ClipToBounds = true;
            mCanvas.Children.Add(mPicture);
            mCanvas.Children.Add(mViewport);

            this.BorderBrush = Brushes.Gray;
            this.BorderThickness = new Thickness(1);
            this.Content = mCanvas;

            mCanvas.MouseLeftButtonDown += new MouseButtonEventHandler(mCanvas_MouseLeftButtonDown);
            mCanvas.MouseMove += new MouseEventHandler(mCanvas_MouseMove);
            mCanvas.MouseLeftButtonUp += new MouseButtonEventHandler(mCanvas_MouseLeftButtonUp);
            this.SizeChanged += new SizeChangedEventHandler(ZoomBox_SizeChanged);
        }

        /// <summary>
        /// The scroll viewer this box shows and scrolls.
        /// </summary>
        public ScrollViewer ScrollViewer
        {
            get { return mScrollViewer; }
            set
            {
                // The old viewer is unsubscribed first, so it stops driving this box once another
                // one, or null, is assigned.
                if (mScrollViewer != null)
                {
                    mScrollViewer.ScrollChanged -= new ScrollChangedEventHandler(mScrollViewer_ScrollChanged);
                }
                mScrollViewer = value;
                if (mScrollViewer != null)
                {
                    mScrollViewer.ScrollChanged += new ScrollChangedEventHandler(mScrollViewer_ScrollChanged);
                }
                // Redraws at once; with null this only clears the brush.
                UpdateView();
            }
        }

        void mScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            UpdateView();
        }

        void ZoomBox_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Only the width matters, since the height is derived from it.
            if (e.WidthChanged)
            {
                UpdateView();
            }
        }

        /// <summary>
        /// Redraws the picture and the frame from the scroll viewer's extent, offsets and viewport.
        /// </summary>
        private void UpdateView()
        {
            if (mScrollViewer == null)
            {
                mBrush.Visual = null;
                return;
            }
            mBrush.Visual = mScrollViewer.Content as Visual;

            // An explicit Width wins; ActualWidth is used only while Width is unset (NaN).
            double width = double.IsNaN(this.Width) ? this.ActualWidth : this.Width;
            // Example: Width 202 with a border of 1 on each side gives 200; an extent of 1000 by
            // 600 gives scale 0.2 and a picture of 200 by 120.
            width -= this.BorderThickness.Left + this.BorderThickness.Right;
            mScale = ViewportTransform.Scale(mScrollViewer.ExtentWidth, width);
            // An unmeasured extent or zero width leaves the picture and frame at their last size.
            if (mScale <= 0)
            {
                return;
            }

            mBrush.Viewbox = new Rect(0, 0, mScrollViewer.ExtentWidth, mScrollViewer.ExtentHeight);
            mPicture.Width = width;
            mPicture.Height = mScrollViewer.ExtentHeight * mScale;
            mCanvas.Width = mPicture.Width;
            mCanvas.Height = mPicture.Height;

            // Continuing the example: offsets 300 and 100 with a 400 by 300 viewport give a frame
            // at (60, 20), 80 by 60.
            Rect view = ViewportTransform.ToThumbnail(mScrollViewer.HorizontalOffset, mScrollViewer.VerticalOffset,
                mScrollViewer.ViewportWidth, mScrollViewer.ViewportHeight, mScale);
            Canvas.SetLeft(mViewport, view.X);
            Canvas.SetTop(mViewport, view.Y);
            mViewport.Width = view.Width;
            mViewport.Height = view.Height;
        }

        private void ScrollTo(Point point)
        {
            if (mScrollViewer == null)
            {
                return;
            }
            // Example at scale 0.2: point (100, 50) is content (500, 250); less half of a 400 by
            // 300 viewport gives offsets (300, 100). Negative results are clamped to 0.
            Point offset = ViewportTransform.ToOffset(point, mScrollViewer.ViewportWidth, mScrollViewer.ViewportHeight, mScale);
            mScrollViewer.ScrollToHorizontalOffset(offset.X);
            mScrollViewer.ScrollToVerticalOffset(offset.Y);
        }

        void mCanvas_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Capture keeps move events coming while the drag leaves the box.
            mCanvas.CaptureMouse();
            ScrollTo(e.GetPosition(mCanvas));
            // Marked handled so the press goes no further up the tree.
            e.Handled = true;
        }

        void mCanvas_MouseMove(object sender, MouseEventArgs e)
        {
            if (mCanvas.IsMouseCaptured)
            {
                ScrollTo(e.GetPosition(mCanvas));
            }
        }

        void mCanvas_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (mCanvas.IsMouseCaptured)
            {
                mCanvas.ReleaseMouseCapture();
            }
        }
    }
}
