/*
 * Places a zoom box and its toggle button in the bottom-right corner of the layout that contains
 * them. MyZoomBox wraps a 180-wide Thumbnail.ZoomBox bound to the given scroll viewer. ZoomButton
 * hides or shows that box on a left click and swaps its icon between a small image and a large
 * one. Both use the same 17-pixel bottom and right margin, so the button sits over the box's
 * corner.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using CIRResources;

namespace WELVEMEX
{
    class MyZoomBox:Border,IDisposable
    {
        private MyScrollViewer mScrollViewer;

        public Thumbnail.ZoomBox ZoomBox
        {
            get { return mZoomBox; }
        }

        private Thumbnail.ZoomBox mZoomBox = new Thumbnail.ZoomBox();
        public MyZoomBox(MyScrollViewer sv)
        {
            mScrollViewer = sv;
            this.HorizontalAlignment = HorizontalAlignment.Right;
            this.VerticalAlignment = VerticalAlignment.Bottom;
            this.Margin = new Thickness(0, 0, 17, 17);

            mZoomBox.ScrollViewer = mScrollViewer;

            mZoomBox.Width = 180;
            this.Child  = mZoomBox;
        }
        public void Dispose()
        {
            mZoomBox = null;
            mScrollViewer = null;
        }
    }

    class ZoomButton:Border,IDisposable
    {
        Image butimage=new Image();
        MyZoomBox zoombox;
        ImageSource ToBig;
        ImageSource ToSamll;
        int ToBigSize=17;
        int ToSamllSize=11;

        public ZoomButton(MyZoomBox box)
        {
            zoombox = box;

            ToBig = SImageManager.ImageManager.CommonICON(ECommonICON.ToBig).Source;
            ToSamll = SImageManager.ImageManager.CommonICON(ECommonICON.ToSmall).Source;
            // Starts with the small icon, which matches a zoom box that is visible by default.
            butimage.Width = ToSamllSize;
            butimage.Height = ToSamllSize;
            butimage.Source = ToSamll;

            this.Child = butimage;
            this.Background = Brushes.White;
            this.Margin = new Thickness(0, 0, 17, 17);
            this.VerticalAlignment = VerticalAlignment.Bottom;
            this.HorizontalAlignment = HorizontalAlignment.Right;
       
            butimage.MouseLeftButtonDown += new MouseButtonEventHandler(butimage_MouseLeftButtonDown);
        }

        void butimage_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // IsVisible is also false while the box is not yet shown or sits in a hidden parent,
            // so a click in that state makes it Visible rather than hiding it.
            if (zoombox.IsVisible)
            {
                zoombox.Visibility = Visibility.Hidden;
                butimage.Width =ToBigSize;
                butimage.Height = ToBigSize;
                butimage.Source = ToBig;
            }
            else
            {
                zoombox.Visibility = Visibility.Visible;    
                butimage.Width = ToSamllSize;
                butimage.Height = ToSamllSize;
                butimage.Source = ToSamll;
            }

        }

        public void Dispose()
        {
            zoombox = null;
            ToBig = null;
            ToSamll = null;
            // A new delegate for the same method and instance compares equal to the one that was
            // added, so this still unsubscribes the handler.
            butimage.MouseLeftButtonDown -= new MouseButtonEventHandler(butimage_MouseLeftButtonDown);
            butimage = null;

        }
    }
}
