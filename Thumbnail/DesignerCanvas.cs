using System;
using System.Windows;
using System.Windows.Controls;

namespace Thumbnail
{
    /// <summary>
    /// Drawing surface of the flow and node pictures. A plain Canvas asks for no room at all, so
    /// inside a ScrollViewer it would never scroll; this one asks for the box that holds all of
    /// its children, and at least its MinWidth/MinHeight.
    /// </summary>
    public class DesignerCanvas : Canvas
    {
        protected override Size MeasureOverride(Size constraint)
        {
            Size infinite = new Size(double.PositiveInfinity, double.PositiveInfinity);
            double width = 0;
            double height = 0;

            foreach (UIElement child in this.InternalChildren)
            {
                if (child == null)
                {
                    continue;
                }
                child.Measure(infinite);

                double left = Canvas.GetLeft(child);
                double top = Canvas.GetTop(child);
                if (double.IsNaN(left))
                {
                    left = 0;
                }
                if (double.IsNaN(top))
                {
                    top = 0;
                }

                width = Math.Max(width, left + child.DesiredSize.Width);
                height = Math.Max(height, top + child.DesiredSize.Height);
            }

            return new Size(Math.Max(width, this.MinWidth), Math.Max(height, this.MinHeight));
        }
    }
}
