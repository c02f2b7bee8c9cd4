/*
 * Computes the WPF geometry for one connector between two job boxes whose centres are given. The
 * line runs from the right edge of the source job to the left edge of the target job. The
 * constructor first fixes both end points from the job positions and the job width, then builds
 * the elbowed body, the start bar and the arrowhead from them. Every piece is a StreamGeometry in
 * a public field, and the bar and arrowhead are each split into an upper and a lower half so that
 * callers can paint the halves in different brushes.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace WELVEMEX
{
    class CIRFlowLineGeometry:IDisposable
    {
        #region 属性
        private CIRDrawFlowStyle mFlowStyle = null;
        public StreamGeometry LineBody;
        public StreamGeometry LineHeadTop;
        public StreamGeometry LineHeadBottom;
        public StreamGeometry LineTailTop;
        public StreamGeometry LineTailBottom;
        #endregion

        #region 构造
        /// <summary>
        /// Both end points are truncated to whole pixels. Example: source at (100,50) and target at
        /// (300,120) with width 80 give from (142,50) and to (259,120).
        /// </summary>
        public CIRFlowLineGeometry(Point fromjobpos,Point tojobpos,CIRDrawFlowStyle flowstyle)
        {
            mFlowStyle = flowstyle;
            mLineFromPos.X = (int)(fromjobpos.X + flowstyle.JobStyle.JobSize.Width / 2) + 2;
            mLineFromPos.Y = (int)(fromjobpos.Y);
            mLineToPos.X = (int)(tojobpos.X - flowstyle.JobStyle.JobSize.Width / 2) - 1;
            mLineToPos.Y = (int)(tojobpos.Y);
            // The three builders read mLineFromPos and mLineToPos, so those must be assigned above
            // first.
            GenLineBody(fromjobpos,tojobpos);
            GenLineHead();
            GenLineTail();

        }
        #endregion

        #region 绘图线

       


        public void Dispose()
        {
            mFlowStyle = null;
            LineBody = null;
            LineHeadTop = null;
            LineHeadBottom = null;
            LineTailTop = null;
            LineTailBottom = null;
        }

        /// <summary>
        /// Point is a struct, so the constructor's assignments to .X and .Y change these fields in
        /// place.
        /// </summary>
        private Point mLineFromPos = new Point();
        private Point mLineToPos = new Point();



        /// <summary>
        /// Starts the figure at values[0] and strokes a straight segment to each later point. An
        /// empty array throws on values[0]. Disposing the context at the end of the using block
        /// completes the geometry before it is returned.
        /// </summary>
        private StreamGeometry BuildRegularPolygon(Point[] values, bool isClosed, bool isfilled)
        {
            StreamGeometry geom = new StreamGeometry();
            using (StreamGeometryContext ctx = geom.Open())
            {
                ctx.BeginFigure(values[0],isfilled,isClosed);
                for (int i = 1; i < values.Length; i++)
                {
                    ctx.LineTo(values[i], true, false);
                }
            }
            geom.FillRule = FillRule.EvenOdd;
            return geom;
        }

        /// <summary>
        /// Makes an open, unfilled three-segment path: horizontal, then vertical at the elbow, then
        /// horizontal to the end. Example: target X 300, gap 60, width 80 gives elbow X = 300 - 70
        /// = 230. The path runs (142,50) to (230,50) to (230,120) to (259,120).
        /// </summary>
        private void GenLineBody(Point fromjobpos,Point tojobpos)
        {

            Point p2 = new Point();
            p2.Y = (int)tojobpos.Y;
            p2.X = (int)((tojobpos.X - (mFlowStyle.JobHoriaontalSpace + mFlowStyle.JobStyle.JobSize.Width) / 2));
            Point p1 = new Point();
            p1.Y = fromjobpos.Y;
            p1.X = (int)(p2.X);
            Point[] PolygonPoints = new Point[] { mLineFromPos, p1, p2, mLineToPos };
            LineBody = BuildRegularPolygon(PolygonPoints, false, false);
        }
     
        #endregion

        #region 头
        /// <summary>
        /// Builds the start bar as two filled 11-by-2 rectangles just right of the start point, one
        /// above and one below the line. Example: from (142,50) gives x 142–153, y 48–50 for the
        /// upper half and y 50–52 for the lower half. They are stored in the LineHead fields.
        /// </summary>
        private void GenLineTail()
        {
            int d1 = 2;
            int d2 = 11;
            Point[] PolygonPoints = new Point[]{
                                                new Point(mLineFromPos.X,mLineFromPos.Y-d1),new Point(mLineFromPos.X+d2,mLineFromPos.Y-d1),
                                                new Point(mLineFromPos.X+d2,mLineFromPos.Y),new Point(mLineFromPos.X,mLineFromPos.Y)
                                               };

            LineHeadTop = BuildRegularPolygon(PolygonPoints, true, true);

            PolygonPoints = new Point[]{
                                                new Point(mLineFromPos.X,mLineFromPos.Y),new Point(mLineFromPos.X+d2,mLineFromPos.Y),
                                                new Point(mLineFromPos.X+d2,mLineFromPos.Y+d1),new Point(mLineFromPos.X,mLineFromPos.Y+d1)
                                               };

            LineHeadBottom = BuildRegularPolygon(PolygonPoints, true, true);

            

        }
        #endregion

        #region 尾巴

        /// <summary>
        /// Builds the arrowhead as two filled triangles that end at the target point, each 8 wide
        /// and 4 tall. Example: to (259,120) gives an upper triangle (251,116), (259,120),
        /// (251,120) and a mirrored lower one. They are stored in the LineTail fields.
        /// </summary>
        private void GenLineHead()
        {
            int d1 = 4;
            int d2 = 8;
            Point[] PolygonPoints = new Point[]{
                                                new Point(mLineToPos.X-d2,mLineToPos.Y-d1),mLineToPos,
                                                new Point(mLineToPos.X-d2,mLineToPos.Y)
                                               };

            LineTailTop = BuildRegularPolygon(PolygonPoints, true, true);

            PolygonPoints = new Point[]{
                                                new Point(mLineToPos.X-d2,mLineToPos.Y),mLineToPos,
                                                new Point(mLineToPos.X-d2,mLineToPos.Y+d1)
                                               };

            LineTailBottom = BuildRegularPolygon(PolygonPoints, true, true);


        }
        #endregion

    }
}
