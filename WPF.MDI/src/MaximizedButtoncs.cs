/*
 * Draws a 24 by 20 window button whose content is a one-pixel black glyph picked by ButtonStyle;
 * each set of the property builds a new Path.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace WPF.MDI
{
    /// <summary>
    /// A small window button that draws its own glyph for ButtonStyle: maximize, minimize,
    /// restore or close.
    /// </summary>
    public class MaximizedButtoncs : Button
    {
        private ButonStyles mButtonStyle = ButonStyles.Maximize;

        public ButonStyles ButtonStyle
        {
            get { return mButtonStyle; }
            set
            {
                mButtonStyle = value;
                string data;
                switch (value)
                {
                    case ButonStyles.MaximizedMinimize:
                        data = "M0,9 H10";
                        break;
                    case ButonStyles.MaximizedRestore:
                        data = "M2,2 V0 H10 V8 H8 M0,2 H8 V10 H0 Z";
                        break;
                    case ButonStyles.MaximizedClose:
                        data = "M0,0 L10,10 M10,0 L0,10";
                        break;
                    // Maximize and any other value get the framed box; Close and Restore share
                    // values with MaximizedClose and MaximizedRestore, so they land in those
                    // cases.
                    default:
                        data = "M0,0 H10 V10 H0 Z M0,1 H10";
                        break;
                }
                // All glyphs are drawn in a 10 by 10 box; SnapsToDevicePixels keeps the one-pixel
                // lines sharp.
                Content = new Path()
                {
                    Data = Geometry.Parse(data),
                    Stroke = Brushes.Black,
                    StrokeThickness = 1,
                    SnapsToDevicePixels = true
                };
            }
        }

        public MaximizedButtoncs()
        {
            Width = 24;
            Height = 20;
            Padding = new Thickness(0);
            // Clicking it does not take keyboard focus from the element that has it.
            Focusable = false;
            ButtonStyle = ButonStyles.Maximize;
        }
    }
}
