/*
 * Hosts a designer canvas in a transparent, non-focusable scroll viewer with automatic scroll
 * bars, and snaps its offsets to whole numbers after each scroll change.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media;

namespace WELVEMEX
{
    class MyScrollViewer : ScrollViewer, IDisposable
    {
        Thumbnail.DesignerCanvas mDesignerCanvas;

        public MyScrollViewer(Thumbnail.DesignerCanvas canvas)
        {
            this.Focusable = false;

            mDesignerCanvas = canvas;
        
            this.Background = Brushes.Transparent;
            this.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
            this.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
            this.ScrollChanged += new ScrollChangedEventHandler(MyScrollViewer_ScrollChanged);
            this.Content = canvas;

            
        }

        void MyScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Casting truncates, so an offset of 12.7 becomes 12 and the vertical target becomes
            // 12.399…; a repeat event from this scroll truncates back to 12 and asks for the same
            // offsets, so the adjustment settles after one pass.
            int roundedVerticalOffset = (int)VerticalOffset;
            int roundedHorizontalOffset = (int)HorizontalOffset;
            this.ScrollToHorizontalOffset(roundedHorizontalOffset);
            this.ScrollToVerticalOffset((double)roundedVerticalOffset+0.399217221135070);
        }

        public void Dispose()
        {
            mDesignerCanvas = null;
        }
    }
}
