using System;
using System.Windows;

namespace Thumbnail.TransformCalculator
{
    /// <summary>
    /// Converts between the scroll viewer's content (extent) and the scaled picture in the
    /// ZoomBox: the picture is shown at a fixed width, so one scale serves both directions.
    /// </summary>
    internal static class ViewportTransform
    {
        /// <summary>
        /// Scale of the picture: picture width over extent width; 0 while nothing is measured.
        /// </summary>
        public static double Scale(double extentWidth, double thumbnailWidth)
        {
            if (extentWidth <= 0 || thumbnailWidth <= 0 || double.IsNaN(thumbnailWidth))
            {
                return 0;
            }
            return thumbnailWidth / extentWidth;
        }

        /// <summary>
        /// The visible part of the content, in picture coordinates.
        /// </summary>
        public static Rect ToThumbnail(double horizontalOffset, double verticalOffset,
            double viewportWidth, double viewportHeight, double scale)
        {
            return new Rect(horizontalOffset * scale, verticalOffset * scale,
                viewportWidth * scale, viewportHeight * scale);
        }

        /// <summary>
        /// The scroll offsets that put the centre of the view on a point of the picture.
        /// </summary>
        public static Point ToOffset(Point thumbnailPoint, double viewportWidth, double viewportHeight, double scale)
        {
            if (scale <= 0)
            {
                return new Point(0, 0);
            }
            return new Point(Math.Max(0, thumbnailPoint.X / scale - viewportWidth / 2),
                Math.Max(0, thumbnailPoint.Y / scale - viewportHeight / 2));
        }
    }
}
