using CIRData;
using System.Windows.Media;

namespace Manager
{
    /// <summary>
    /// Geometry for one connector between two node centres: an elbow body, a square mark at the
    /// start and an arrow at the end.
    /// </summary>
    public class CtlNodeDrawLineGeometry
    {
        /// <summary>
        /// 线身条
        /// </summary>
        public StreamGeometry LineBody;
        /// <summary>
        /// 线起点，方头
        /// </summary>
        public StreamGeometry LineHead;
        /// <summary>
        /// 线终点，箭头
        /// </summary>
        public StreamGeometry LineTail;

        System.Windows.Point mLineFromPos=new System.Windows.Point();
        System.Windows.Point mLineToPos=new System.Windows.Point();

        public CtlNodeDrawLineGeometry(CPoint frompos, CPoint topos,int width,int height)
        {
            mLineFromPos.X =frompos.x;
            // Starts at the lower edge of the from-node, 1 unit below it; e.g. y 100 and height 40
            // give 121.
            mLineFromPos.Y =frompos.y+ height/2+1;// 往下一点 1
            
            mLineToPos.X =topos.x;
            // Ends 1 unit above the upper edge of the to-node; width is not used.
            mLineToPos.Y =topos.y- height / 2-1; // 往上一点 1

            GenLineBody();
            GenLineTail();
            GenLineHead();
        }

        /// <summary>
        /// Builds an open or closed polyline from the points in order.
        /// </summary>
        private StreamGeometry BuildPolyline(System.Windows.Point[] values,bool isClosed,bool isfilled)
        {
            StreamGeometry geometry = new StreamGeometry();
            using (StreamGeometryContext ctx = geometry.Open())
            {
                ctx.BeginFigure(values[0], isfilled, isClosed); // isFilled:IsClosed 的值确定起始线段和终止的线段是否与起始点相交  
                for (int i = 1; i < values.Length; i++)
                {
                    ctx.LineTo(values[i], true, false); //IsSmoothJoin:是否建立平滑连接
                }
            }
            geometry.FillRule = FillRule.EvenOdd;
            return geometry;
        }
        private void GenLineBody()
        {//圆滑折线身，用四条点
            System.Windows.Point c2 =new System.Windows.Point(); 
            System.Windows.Point c1 = new System.Windows.Point(); 

            c1.X =mLineFromPos.X;
            // The horizontal run sits halfway between the ends, rounded toward the end point; e.g.
            // from 121 to 179 it gives 150.
            c1.Y =mLineToPos.Y - (int)((mLineToPos.Y - mLineFromPos.Y) / 2.0);

            c2.X = mLineToPos.X;
            c2.Y =c1.Y;

            System.Windows.Point[] points = { mLineFromPos, c1, c2, mLineToPos };
            LineBody = BuildPolyline(points, false, false);               
        }
        /// <summary>
        /// Draws the 2 by 3 square at the start and stores it in LineHead.
        /// </summary>
        private void GenLineHead()
        {//方形线头
            int h = 3;
            int w = 1;
            System.Windows.Point[] points = { new System.Windows.Point(mLineFromPos.X-w,mLineFromPos.Y), new System.Windows.Point(mLineFromPos.X+w,mLineFromPos.Y), new System.Windows.Point(mLineFromPos.X+w,mLineFromPos.Y+h),
                                              new System.Windows.Point(mLineFromPos.X-w,mLineFromPos.Y+h)};
            LineHead = BuildPolyline(points, true, true);
        }
        /// <summary>
        /// Draws the 4 by 5 arrow with its tip on the end point and stores it in LineTail.
        /// </summary>
        private void GenLineTail()
        {//箭头
            int h = 5;
            int w = 2;
            System.Windows.Point[] points = { new System.Windows.Point(mLineToPos.X-w,mLineToPos.Y-h), mLineToPos, new System.Windows.Point(mLineToPos.X+w, mLineToPos.Y-h) };
            LineTail = BuildPolyline(points, true, true);
        }
    }
}
